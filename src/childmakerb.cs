/*
 * Hitches a trailer to a truck. The trailer's rigidbody starts frozen and kinematic. Each frame
 * Update checks whether jointpoint is within requiredDistacne (0.75) of TargetPoint, and OnGUI
 * then shows a hitch button. Pressing it unfreezes the body, removes CUBE1, connects the joint to
 * TargetVehicle at a fixed anchor and sets semiconfm. Two seconds later a coroutine makes the body
 * dynamic. semicol records whether the latest collision was with a cone.
 */
using UnityEngine;
using System.Collections;

public class childmakerb : MonoBehaviour
{


    public ConfigurableJoint c;
    private float distance;
    public CarUserControl cr;
    public GameObject CUBE1;

    public Transform TargetPoint;
    public GUISkin myskin;
    public static bool semiconfm;

    public Transform jointpoint;
    private float SW;
    private float SH;
    public Transform TargetVehicle;
    float requiredDistacne;
    bool showJointBtn;

    // Use this for initialization
    void Start()
    {
        SW = Screen.width;
        SH = Screen.width;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        showJointBtn = false;
        requiredDistacne = 0.75f;
        GetComponent<Rigidbody>().isKinematic = true;
        semiconfm = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (Vector3.Distance(jointpoint.position, TargetPoint.position) <= requiredDistacne)
        {
            showJointBtn = true;
        }
        else
            showJointBtn = false;

      


    }
    public static bool semicol = false;
    /// <summary>
    /// semicol reflects only the most recent collision, so any contact with a non-cone object
    /// clears it.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
       
        if(col.gameObject.tag == "cone")
        {
            semicol = true;
           
        }
        else
        {
            semicol = false;
        }
    }

    void OnGUI()
    {
        GUI.skin = myskin;
        if (showJointBtn)
        {
            // Width and height both scale with Screen.width, so the button stays square on every
            // screen.
            if (GUI.Button(new Rect(Screen.width * 0.15f, Screen.height * 0.25f, Screen.width * .1f, Screen.width * .1f), string.Empty, myskin.customStyles[9]))
            {

                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                Destroy(CUBE1);
                semiconfm = true;
                c.connectedBody = TargetVehicle.GetComponent<Rigidbody>();
                // Automatic anchoring is turned off so that the connectedAnchor set on the next
                // line is used as given.
                c.autoConfigureConnectedAnchor = false;
                c.connectedAnchor = new Vector3(-0.08003101f, 0.1f, -2.750007f);

                showJointBtn = false;
                // A distance can never be negative, so after hitching the button can never come
                // back.
                requiredDistacne = -20;
                StartCoroutine(EnablePhysicsAfterHitch()); // call fall rigidbody
            }
            else
            {
                // semiconfm is cleared on every GUI pass where the button shows but is not
                // pressed. After a hitch, showJointBtn stays false, so this branch no longer runs
                // and semiconfm stays true.
                semiconfm = false;
            }
        }
     

    }

    /// <summary>
    /// Constraints are already cleared at the press, but the body stays kinematic until the
    /// two-second wait ends.
    /// </summary>
    private IEnumerator EnablePhysicsAfterHitch()
    {
        yield return new WaitForSeconds(2);
         this.GetComponent<Rigidbody>().isKinematic = false;
    }

}
