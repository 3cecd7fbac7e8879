/*
 * Holds one private method that destroys the GameObject this component is on.
 */
using UnityEngine;

public class UnLock : MonoBehaviour
{
    void Start()
    {
        
    }

    private void DesMyself()
    {
        Destroy(gameObject);
    }
}
