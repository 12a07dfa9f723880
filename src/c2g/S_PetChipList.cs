using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 17/176, the answer to make_C11b0_PetChipList.
    /// </summary>
    public class S_PetChipList
    {
        public class data
        {
            public List<core.UniformItem.data> items = new List<core.UniformItem.data>();
        }
    }
}
