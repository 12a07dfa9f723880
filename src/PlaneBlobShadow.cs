using UnityEngine;

public class PlaneBlobShadow : MonoBehaviour {

    Transform pivot;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (pivot != null)
        {
            // Only x and z follow the pivot; the shadow keeps its own height on the ground.
            transform.position = new Vector3(pivot.position.x, transform.position.y, pivot.position.z);
        }

	}

    public void SetPivot(Transform _pivot)
    {
        pivot = _pivot;
    }
    public void SetSize(Vector3 _size)
    {
        transform.localScale = _size;
    }
}
