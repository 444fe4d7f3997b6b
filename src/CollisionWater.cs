using UnityEngine;

[System.Serializable]
public class CollisionWater : MonoBehaviour
{
	//When the collision occurred, if it was the ball, stop its simulation and make it float!
    public virtual void OnCollisionEnter (Collision collisionInfo) {
        // A collision whose gameObject evaluates false does not return here, so the lookups below
        // still run.
        if ( collisionInfo.gameObject && collisionInfo.gameObject.name != "BasketBall" ) return;
		// Physics stops first, then floating starts; each step runs only if its component is on
		// the ball.
		RubberBandLaunch rubberBandScript = collisionInfo.gameObject.GetComponent(typeof(RubberBandLaunch)) as RubberBandLaunch;
        if(rubberBandScript)
            rubberBandScript.StopSimulation();
		Basketball basketballScript = collisionInfo.gameObject.GetComponent(typeof(Basketball)) as Basketball;
        if(basketballScript)
            basketballScript.StartFloating();
    }
	
	public virtual void Main(){}
}
