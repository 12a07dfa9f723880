using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// The login prize activity: its days' reward ids and which are picked up.
    /// </summary>
    public class LoginPrizeInfo
    {
        public class data
        {
            public int id;
            public string title;
            public List<int> prizeList = new List<int>();
            public List<int> canPickUp = new List<int>();
            public List<int> pickedUp = new List<int>();
        }
    }
}
