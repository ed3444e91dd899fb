/*
 * Moves this collector sideways by mouse drag and hands each object that collides with it to
 * Dumpster.BagHit by name before destroying it.
 */
using UnityEngine;

public class DumpsterCol : MonoBehaviour
{
    public Dumpster2 Dumpster;
	Vector3 pos;
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pos = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            if (Input.mousePosition.x != pos.x)
            {
                // New x is x plus the drag delta times deltaTime times 3; a 100-pixel drag in a
                // 0.02-second frame moves 6 units.
                transform.position = new Vector3(transform.position.x - (pos.x - Input.mousePosition.x) * Time.deltaTime*3, transform.position.y, transform.position.z);
            }
            pos = Input.mousePosition;
        }
    }
	void OnCollisionEnter(Collision Col)
	{
        Debug.Log("hithithtihtit");
        Dumpster.BagHit(Col.gameObject.name);
		GameObject.Destroy (Col.gameObject);
	}
}
