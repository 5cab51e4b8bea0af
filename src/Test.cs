using UnityEngine;

public class Test : MonoBehaviour
{
    
    Animator m_animator;
    // Start is called before the first frame update
    void Start()
    {
        m_animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey, not GetKeyDown, so the trigger is set again every frame while J is held.
        if (Input.GetKey(KeyCode.J))
        {
            m_animator.SetTrigger("spike_attack");
        }
        
    }
}
