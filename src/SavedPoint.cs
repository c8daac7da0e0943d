/*
 * Trigger that reports to the game manager whenever a collider under an enemy enters while that
 * enemy is alerted either way.
 */
using UnityEngine;


  public class SavedPoint : MonoBehaviour
    {

  

        private void OnTriggerEnter(Collider col)
        {
            if (col.transform.root.GetComponent<NewEnemy>())
            {
                NewEnemy curEnemy = col.transform.root.GetComponent<NewEnemy>();
                if (curEnemy.isAlerted || curEnemy.isAlertedBySurronding)
                {
                    Singleton<GameManager>.Instance.EnemyAtSavedPoint();
                }
            }
        }
  
}
