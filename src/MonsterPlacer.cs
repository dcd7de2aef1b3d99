using UnityEngine;

public class MonsterPlacer : MonoBehaviour {

    /// <summary>
    /// Puts the enemy 1.5 units from the player in a random direction, shows it and starts its
    /// chase.
    /// </summary>
    public void StartPlacing()
    {
        enemy_attack_scr enemy = enemy_attack_scr.EnemyAttack;
        Vector3 direction = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
        direction.Normalize();
        if (direction.x == 0 && direction.y == 0) direction = new Vector3(1, 0, 0);
        enemy.transform.position = Player_Stat.PlayerStat.Player_obj.transform.position + direction * 1.5f;
        enemy.gameObject.SetActive(true);
        enemy.ChangeSprite();
        enemy.MOVE_START();
    }
}
