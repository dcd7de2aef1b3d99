/*
 * Runs the enemy marker: it picks a random monster sprite, plays an opening animation, then moves
 * toward target_pos. When the player touches it, it passes itself and mon_number to Battle_script
 * and calls PREPARE_TO_DIE. Disable_obj later hides it, with timing that depends on battle_win.
 */
using System.Collections;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class enemy_attack_scr : FindByName {
    public static enemy_attack_scr EnemyAttack;

    public int monAmount = 4;
    public int mon_number;
    public Vector3 first_pos;
    public Transform target_pos;
    public SpriteRenderer mon_spr, dead_spr;
    public bool move_up, first_move;
    public Animator die_anim;
    public bool battle_win;
    public BoxCollider2D enemy_coll;

    /// <summary>
    /// The constructor runs for each instance Unity creates, so EnemyAttack points to the last one
    /// created.
    /// </summary>
    public enemy_attack_scr() { EnemyAttack = this; }

    public void ChangeSprite() {
        // Integer Random.Range excludes the maximum, so monAmount 4 gives 0 to 3, and Mon_Sprite
        // needs at least monAmount entries.
        mon_number = Random.Range(0,monAmount);
        if (Battle_script.Battle_stat.Monster_Stat != null) {
            mon_spr.sprite = Battle_script.Battle_stat.Monster_Stat.Mon_Sprite[mon_number];
        }
    }

    void Update() {
        if (move_up == true){
            Vector3 directions = target_pos.transform.position - transform.position;
            directions.z = 0;
            directions.Normalize();
            transform.Translate(directions * 0.03f);
        }
    }

    public void MOVE_START() {
        StartCoroutine(Timer_move());
    }

    public void Disable_obj() {
        StartCoroutine(Disable());
    }

    /// <summary>
    /// After a win the object is deactivated after 0.6 s. Otherwise the sprite is hidden at 0.3 s
    /// and the object is deactivated at 0.6 s.
    /// </summary>
    private IEnumerator Disable() {
        if (battle_win == true){
            yield return new WaitForSeconds(0.6f);
        }else{
            yield return new WaitForSeconds(0.3f);
            mon_spr.enabled = false;
            yield return new WaitForSeconds(0.3f);
        }
        gameObject.SetActive(false);
    }

    private IEnumerator Timer_move() {
        move_up = false;
        mon_spr.enabled = false;

        die_anim.Play("enemy_open_anim", 0, 0);
        yield return new WaitForSeconds(0.3f);
        mon_spr.enabled = true;
        yield return new WaitForSeconds(0.4f);
        move_up = true;
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Player"){
            // While first_move is set, contact with the player starts nothing.
            if (first_move == false){
                move_up = false;
                Battle_script.Battle_stat.Enemy_Object = this;
                Battle_script.Battle_stat.mon_number = mon_number;
                // Resets drop_gold_take to 0 before PREPARE_TO_DIE is called.
                Player_Stat.PlayerStat.drop_gold_take = 0;
                Battle_script.Battle_stat.PREPARE_TO_DIE();
            }
        }
    }
}
