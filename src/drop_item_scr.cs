/*
 * Controls a loot object that pops out of its spawn point and can then be picked up by the player.
 * The spawner sets one of the kind flags (art, gold, weapon, armour, accessory, shard) and
 * item_number or a value, then calls MOVE_START. MOVE_START sets the visuals and starts
 * Timer_move. Timer_move drives a fixed timeline; while move_up is set, Update moves the object
 * toward the random point dist_pos. On contact with the player, OnTriggerEnter2D adds the loot to
 * Player_Stat or the item registries and destroys the object, either at once or after a short
 * pickup animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class drop_item_scr : MonoBehaviour {
    public bool acc_drop, arm_drop, art_drop, shard_drop;
    public Vector3 dist_pos, first_pos;
    public Transform Player_pos;

    public bool gold_drop;
    public SpriteRenderer gold_spr, shard_spr;
    public GameObject shard_obj;
    public int gold_value, shard_value;
    public Animator item_anim;
    public BoxCollider2D item_coll;
    public TextMesh item_gold, shard_text, item_name;
    public int item_number;
    public SpriteRenderer item_spr;
    public bool move_up, move_to_player;

    public float DistanceToAppear = 0.01f;
    public bool wea_drop;

    /// <summary>
    /// The flag blocks run one after another, so if several flags were set, the last matching block
    /// decides the shared renderers and texts.
    /// </summary>
    public void MOVE_START() {
        if (art_drop) {
            item_spr.enabled = true;
            shard_obj.SetActive(false);
            gold_spr.enabled = false;

            shard_text.text = "";
            item_gold.text = "";
        }
        // Gold hides the item sprite and clears the name; the amount is written into item_gold
        // only on pickup.
        if (gold_drop) {
            item_spr.enabled = false;
            shard_obj.SetActive(false);
            gold_spr.enabled = true;

            item_gold.text = "";
            item_name.text = "";
        }
        if (wea_drop) {
            item_spr.enabled = true;
            shard_obj.SetActive(false);
            gold_spr.enabled = false;

            shard_text.text = "";
            item_gold.text = "";
        }
        if (arm_drop) {
            item_spr.enabled = true;
            shard_obj.SetActive(false);
            gold_spr.enabled = false;

            shard_text.text = "";
            item_gold.text = "";
        }
        if (acc_drop) {
            item_spr.enabled = true;
            shard_obj.SetActive(false);
            gold_spr.enabled = false;

            shard_text.text = "";
            item_gold.text = "";
        }
        // The shard block turns on shard_obj and hides the item and gold sprites.
        if (shard_drop) {
            shard_obj.SetActive(true);
            item_spr.enabled = false;
            gold_spr.enabled = false;

            shard_text.text = "";
            item_gold.text = "";
        }
  
        // The target is 0.2 to 0.6 units away on each of x and y, with a random sign. Mathf.Sign
        // returns 1 for 0, so the sign is never zero. For example, from (1,1) it might be (1.4,
        // 0.7). z stays the same.
        dist_pos = new Vector3(gameObject.transform.position.x + Random.Range(0.2f, 0.6f) * Mathf.Sign(Random.Range(-1f, 1f)), gameObject.transform.position.y +  Random.Range(0.2f, 0.6f) * Mathf.Sign(Random.Range(-1f, 1f)), gameObject.transform.position.z);
        StartCoroutine(Timer_move());
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Player"){
            // No pickup while move_up is set, during the first 0.2 s of the pop-out.
            if (move_up == false){
                if (art_drop == true){
                    // Art, weapons and armour are taken only when not yet owned; otherwise nothing
                    // happens and the object stays until its timers remove it.
                    if (art_init_scr.ArtInit.art_status[item_number] == 0){
                        Player_Stat.PlayerStat.drop_canv.SetActive(true);
                        Player_Stat.PlayerStat.drop_item_spr.sprite = art_init_scr.ArtInit.art_sprite[item_number];
                        Player_Stat.PlayerStat.drop_item_name.text = "" + art_init_scr.ArtInit.art_name[item_number];
                        art_init_scr.ArtInit.art_status[item_number] = 1;
                        art_init_scr.ArtInit.art_upgrade[item_number] = 1;
                        Player_Stat.PlayerStat.Source_Sound2.PlayOneShot(Player_Stat.PlayerStat.Audio_Clip[9], 0.7f);
                        Destroy(gameObject);
                    }
                }
                if (gold_drop == true){
                    // gold_spr.enabled marks gold as not yet collected. It is turned off right
                    // after crediting, so entering the trigger again during the 0.5 s before
                    // destruction adds nothing.
                    if (gold_spr.enabled == true){
                        item_anim.Play("drop_gold_pickup", 0, 0);
                        // Shows the amount, e.g. "22 G", while the pickup animation plays.
                        item_gold.text = "" + gold_value + " G";
                        Player_Stat.PlayerStat.Stat_Gold += gold_value;
                        Player_Stat.PlayerStat.run_gold_gain += gold_value;
                        gold_spr.enabled = false;
                        Player_Stat.PlayerStat.Source_Sound1.PlayOneShot(Player_Stat.PlayerStat.Audio_Clip[10], 0.7f);
                        StartCoroutine(Timer_to_destroy());
                        // The on-screen gold counter is refreshed from the new total.
                        Player_Stat.PlayerStat.Main_Gold.text = "" + Player_Stat.PlayerStat.Stat_Gold;
                    }
                }
                if (wea_drop == true) {
                    if (wea_init_scr.WeaInit.weapon_status[item_number] == 0) {
                        Player_Stat.PlayerStat.drop_canv.SetActive(true);
                        Player_Stat.PlayerStat.drop_item_spr.sprite = wea_init_scr.WeaInit.item_spr[item_number];
                        Player_Stat.PlayerStat.drop_item_name.text = "" + wea_init_scr.WeaInit.weapon_name[item_number];
                        wea_init_scr.WeaInit.weapon_status[item_number] = 1;
                        Player_Stat.PlayerStat.Source_Sound2.PlayOneShot(Player_Stat.PlayerStat.Audio_Clip[9], 0.7f);
                        Destroy(gameObject);
                    }
                }
                if (arm_drop == true) {
                    if (armor_init_scr.ArmInit.status[item_number] == 0) {
                        Player_Stat.PlayerStat.drop_canv.SetActive(true);
                        Player_Stat.PlayerStat.drop_item_spr.sprite = armor_init_scr.ArmInit.item_spr[item_number];
                        Player_Stat.PlayerStat.drop_item_name.text = "" + armor_init_scr.ArmInit.Names[item_number];
                        armor_init_scr.ArmInit.status[item_number] = 1;
                        Player_Stat.PlayerStat.Source_Sound2.PlayOneShot(Player_Stat.PlayerStat.Audio_Clip[9], 0.7f);
                        Destroy(gameObject);
                    }
                }

                if (acc_drop == true){
                    // Accessories can be picked up while fewer than 3 are held, matching the
                    // chest's own limit.
                    if (acc_init_scr.AccInit.acc_have[item_number] < 3){
                        Player_Stat.PlayerStat.drop_canv.SetActive(true);
                        Player_Stat.PlayerStat.drop_item_spr.sprite = acc_init_scr.AccInit.acc_spr[item_number];
                        Player_Stat.PlayerStat.drop_item_name.text = "" + acc_init_scr.AccInit.acc_name[item_number];
                        acc_init_scr.AccInit.acc_have[item_number]++;
                        Player_Stat.PlayerStat.Source_Sound2.PlayOneShot(Player_Stat.PlayerStat.Audio_Clip[9], 0.7f);
                        Destroy(gameObject);
                    }
                }
                if (shard_drop == true){
                    // shard_spr.enabled guards against crediting twice, the same way gold_spr does
                    // for gold.
                    if (shard_spr.enabled == true){
                        item_anim.Play("drop_gold_pickup", 0, 0);
                        shard_text.text = "+" + shard_value;
                        Player_Stat.PlayerStat.Stat_Shard += shard_value;
                        Player_Stat.PlayerStat.run_shard_gain += shard_value;
                        shard_spr.enabled = false;
                        Player_Stat.PlayerStat.Source_Sound2.PlayOneShot(Player_Stat.PlayerStat.Audio_Clip[8], 0.7f);
                        StartCoroutine(Timer_to_destroy());
                        Player_Stat.PlayerStat.Main_Shard.text = "" + Player_Stat.PlayerStat.Stat_Shard;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Timeline from MOVE_START: 0 to 0.2 s, flies toward dist_pos. At 0.2 s, gold starts its idle
    /// animation. At 0.6 s, item_coll is disabled. At 1.0 s, move_to_player is set. At 1.5 s, the
    /// object is destroyed if the player's energy is 0 or less. Otherwise Timer_to_destroy starts
    /// after 25 more seconds, about 27 s in total.
    /// </summary>
    private IEnumerator Timer_move() {
        move_up = true;
        move_to_player = false;
        yield return new WaitForSeconds(0.2f);
        if (gold_drop == true){
            item_anim.Play("drop_gold_anim", 0, 0);
        }
        move_up = false;
        yield return new WaitForSeconds(0.4f);
        item_coll.enabled = false;
        yield return new WaitForSeconds(0.4f);
        move_to_player = true;
        yield return new WaitForSeconds(0.5f);
        if (Player_Stat.PlayerStat.Stat_Energy <= 0) {
            Destroy(gameObject);
        }
        yield return new WaitForSeconds(25);
        StartCoroutine(Timer_to_destroy());
    }

    /// <summary>
    /// The 0.5 s delay lets the pickup animation and amount text show before removal.
    /// </summary>
    private IEnumerator Timer_to_destroy() {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    void Update() {
        if (move_up == true){
            Vector3 dirt = dist_pos - transform.position;
            dirt.z = 0;
            dirt.Normalize();
            // Steps 0.03 units per frame, not scaled by frame time, so the distance covered in the
            // 0.2 s window depends on frame rate: about 12 steps, or 0.36 units, at 60 fps.
            transform.Translate(dirt * 0.03f);
        }
    }
}
