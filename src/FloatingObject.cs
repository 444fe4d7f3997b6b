/*
 * Makes an object float after it hits water. A collision with an object that has a CollisionWater
 * component records the contact height and turns off physics. Update then sinks the object 0.02
 * units per frame until it passes below that height, and after that bobs it around where it
 * stopped. Throughout, it rotates the object with a decaying spin plus a sine wobble.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatingObject : MonoBehaviour
{
    public bool isFloating;
    public float rotationAmplitude;
    public float rotationScale;
    float rotationPhase;
    float offsetPhase;
    float floatTimer;
    float originalY;
    float originalRotation;
    float waterY;
    float rotationSpeed;
    bool isSinking;

    public FloatingObject()
    {
        rotationScale = 1f;
        rotationPhase = 1f;
        // StartFloating resets this to 0, so the random value only lasts until the first water
        // hit.
        offsetPhase = UnityEngine.Random.Range(-90, 90);
    }


    // Use this for initialization
    public virtual void Start()
    {
        originalY = gameObject.transform.position.y;
        originalRotation = gameObject.transform.rotation.eulerAngles.z;
        // The integer overload of Range returns -3 to 2 and excludes the upper bound.
        rotationPhase = UnityEngine.Random.Range(-3, 3);
    }

    public virtual void OnCollisionEnter(Collision collisionInfo)
    {
        CollisionWater water = collisionInfo.gameObject.GetComponent(typeof(CollisionWater)) as CollisionWater;
        if (water)
        {
            waterY = collisionInfo.contacts[0].point.y;
            StartFloating();
        }
    }

    public virtual void StartFloating()
    {
        isFloating = true;
        isSinking = true;
        floatTimer = 0;
        // Initial spin in degrees per frame, drawn as an integer from -3 to 2 and decayed in
        // Update.
        rotationSpeed = UnityEngine.Random.Range(-3, 3);
        offsetPhase = 0;
        originalRotation = gameObject.transform.rotation.eulerAngles.z;
        if (gameObject.rigidbody)
        {
            gameObject.rigidbody.isKinematic = true;
            gameObject.rigidbody.useGravity = false;
        }
    }

    public virtual void Update()
    {
        if (isFloating)
        {
            floatTimer += Time.deltaTime;

            if (isSinking)
            {
                float sinkY = gameObject.transform.position.y - 0.02f;
                Vector3 position = gameObject.transform.position;
                position.y = sinkY;
                gameObject.transform.position = position;
                // Tracks the sinking object so the bob below centres on the height where sinking
                // stopped.
                originalY = gameObject.transform.position.y;
                if (gameObject.transform.position.y < waterY)
                    isSinking = false;
            }
            else
            {
                // The bob period is 2 seconds with amplitude 0.05, so a rest height of 1.0 swings
                // between 0.95 and 1.05.
                float floatY = originalY + Mathf.Sin(floatTimer * 1f * Mathf.PI + offsetPhase) * 0.05f;
                Vector3 position = gameObject.transform.position;
                position.y = floatY;
                gameObject.transform.position = position;
            }
            originalRotation += rotationSpeed;
            // The wobble is offset by half its amplitude, so an amplitude of 10 keeps z between
            // the base angle minus 15 and plus 5.
            float rotationZ = originalRotation + Mathf.Sin(floatTimer * rotationScale * Mathf.PI + rotationPhase) * rotationAmplitude - rotationAmplitude * 0.5f;
            Quaternion rotation = gameObject.transform.rotation;
            Vector3 eulerAngles = rotation.eulerAngles;
            eulerAngles.z = rotationZ;
            rotation.eulerAngles = eulerAngles;
            gameObject.transform.rotation = rotation;
            // The spin loses 1% each frame, so 2 becomes 1.98 and then 1.9602, approaching zero.
            rotationSpeed -= rotationSpeed * 0.01f;
        }
    }
}
