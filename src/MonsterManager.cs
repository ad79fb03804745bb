/*
 * Holds a set of monster objects. updateMonstersWithRotation takes a floor identifier, walks the
 * array fetching each MonsterAI, and logs any exception raised on the way.
 */
using UnityEngine;

public class MonsterManager : MonoBehaviour
{
    public GameObject[] monsters = new GameObject[0];
    public void updateMonstersWithRotation(Floor.FloorIdentifier floorIdentifier) {
        try
        {
            for (int index = 0; index < this.monsters.Length; index++)
            {
                // A null entry throws at GetComponent. The catch logs it and the loop ends there.
                GameObject currentMonster = this.monsters[index];
                MonsterAI monsterAI = currentMonster.GetComponent<MonsterAI>();

            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());

        }
    }

}
