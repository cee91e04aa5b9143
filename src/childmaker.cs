using UnityEngine;

public class childmaker : MonoBehaviour
{

    public ConfigurableJoint c;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A "Truck" that touches this object is joined to its body through c and becomes its child.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Truck")
        {
            c.connectedBody = other.rigidbody;
            other.transform.parent = transform;


        }
    }




}
