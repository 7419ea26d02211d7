/*
 * Launches this object's rigidbody upward and along target's forward when a collider tagged "Foot"
 * enters its trigger while the character is in the Kick state. Update copies that state from
 * CharacterScript every frame, so the trigger check sees its latest value.
 */
using UnityEngine;

public class AddForce : MonoBehaviour {
    private Rigidbody rigi;
    public Transform target;
    public GameObject Hand;
    public GameObject ch;
    CharacterScript character;
    public Megatron2AnimationStates robo;
    Animator roboAnim;
    public float forward = 1000f;
    public float up = 2000f;
    public float TechnicalThrowTime = 2f;

    void Start()
    {
        rigi = GetComponent<Rigidbody>();
        roboAnim = ch.GetComponent<Animator>();
        // The CharacterScript is read from the GameObject that owns ch's Animator, so ch must
        // carry both components.
        character = roboAnim.gameObject.GetComponent<CharacterScript>();
    }
    void Update()
    {
        robo = character.currentState;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Foot"&& robo == Megatron2AnimationStates.Kick)
        {
            rigi.AddForce(Vector3.up * up);
            rigi.AddForce(target.forward * forward);
        }
    }
}
