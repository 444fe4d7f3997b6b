/*
 * Marks where a character appears and creates it there. On Start, if BLEED parameters name a
 * Parent object found in the scene, the spawn point attaches to it and turns on
 * DPGame.pauseWhileShooting. CreateCharacterAndBall loads a character prefab from Resources,
 * places it at this point, and gives only the first spawn a ball.
 */
using UnityEngine;

[System.Serializable]
public class SpawnPoint : MonoBehaviour
{
	public bool IsSecondSpawn;
	
	public bool IsFlipped;

	
	
	void Start()
	{
        if (BLEEDParameters.GetParameters(gameObject)!=null)
        {
            string parentName = BLEEDParameters.GetStringValueByName(gameObject, "Parent");
            Debug.Log("SpawnPoint Parent=" + parentName);
            // An empty Parent value leaves the spawn point where it is.
            if (parentName != string.Empty)
            {
                GameObject parent = GameObject.Find(parentName);
                if (parent)
                {
                    DPGame.pauseWhileShooting = true;
                    // Assigning transform.parent keeps the current world position, so the point
                    // then follows the parent's later movement.
                    gameObject.transform.parent = parent.transform;
                }
            }
        }
            
	}
	
	
	public GameObject CreateCharacterAndBall(string charPrefabName, string ballPrefabName)
	{
		GameObject prefab = Resources.Load("GamePrefabs/" + charPrefabName, typeof(GameObject)) as GameObject;
		GameObject character = Object.Instantiate(prefab, transform.position, transform.rotation) as GameObject;
		
		DudeCharacterController charController = character.GetComponent(typeof(DudeCharacterController)) as DudeCharacterController;
		charController.isSecond = IsSecondSpawn;
		
		if (!IsSecondSpawn)
			charController.CreateBall(ballPrefabName);
		
		charController.SetFlip(IsFlipped ? new Vector2(1,0) : new Vector2(-1,0));
		
		return character;
	}
}
