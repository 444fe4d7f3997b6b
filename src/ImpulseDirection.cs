/*
 * Pushes any rigidbody that collides with this object, along one world axis chosen in the
 * inspector, scaled by forceImpulse.
 */
using System;
using UnityEngine;



[Serializable]
public class ImpulseDirection : MonoBehaviour
{
    public float forceImpulse = 1f;
    
    public ForceDirectionEnum forceDirectionChooser;

    private int forceX;
    private int forceY;

    // Use this for initialization
    public virtual void Start()
    {
        // An enum value not matched below leaves forceX and forceY at 0, so collisions then add no
        // force.
        switch (forceDirectionChooser)
        {
            case ForceDirectionEnum.PositiveX:
                forceX = 1;
                forceY = 0;
                break;

            case ForceDirectionEnum.NegativeX:
                forceX = -1;
                forceY = 0;
                break;

            case ForceDirectionEnum.PositiveY:
                forceX = 0;
                forceY = 1;
                break;
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody)
            collision.rigidbody.AddForce(new Vector3(forceX, forceY, 0) * forceImpulse, ForceMode.Impulse);
        return;
    }
}
