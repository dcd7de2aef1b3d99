/*
 * Runs a chest that opens when the player touches it and hands out loot. Whether a chest is open
 * is stored in Player_Stat.PlayerStat.chest_open at index chest_number. Update_Info uses that flag
 * to show the matching open or closed pose. Touching an unopened chest runs Open_Chest2, which
 * marks it open and spawns drop_item_scr objects: an art piece if that art is not yet owned, then
 * five gold pieces. Open_Chest is a second path that grants items straight to the shared
 * registries and shows the drop canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every chest registers itself in a shared static list; entries are added on Start and removed
/// when the chest is destroyed.
/// </summary>
public class chest_scr : MonoBehaviour {
    /// <summary>
    /// The 100 is only the starting capacity, and the list grows past it.
    /// </summary>
    public static List<chest_scr> chests = new List<chest_scr>(100);

    /// <summary>
    /// Index into chest_open, so it must be within that array's range.
    /// </summary>
    public int chest_number;
    /// <summary>
    /// Appended to the animation state names, so 2 selects "chest_open2" and "chest_close2".
    /// </summary>
    public int ches_anim_number;
    public Animator chest_anim;

    public GameObject Item_Drop;
    public Transform drop_position_obj;
    public int drop_gold;
    /// <summary>
    /// A value of -1 means no drop of that kind; any other value is an index into the matching
    /// registry's arrays.
    /// </summary>
    public int drop_weapon = -1, drop_armor = -1, drop_acces = -1, drop_art = -1;

    void Start() {
        chests.Add(this);
    }

    void OnDestroy() {
        chests.Remove(this);
    }

    public void Update_Info() {
        if (gameObject.activeInHierarchy) {
            if (Player_Stat.PlayerStat.chest_open[chest_number]) {
                // Starting at normalized time 100, far past the clip's end, shows the chest in its
                // final pose without replaying the animation.
                chest_anim.Play("chest_open"+ches_anim_number, 0, 100);
            } else {
                chest_anim.Play("chest_close"+ches_anim_number, 0, 100);
            }
        }
    }

    public IEnumerator Open_Chest() {
        Player_Stat.PlayerStat.chest_open[chest_number] = true;
        chest_anim.Play("chest_open"+ches_anim_number, 0, 0);
        yield return new WaitForSeconds(0.4f);

        Player_Stat.PlayerStat.drop_canv.SetActive(true);

        // Each kind is checked on its own, so several drops can be granted at once, but only the
        // last one granted stays in the shared drop sprite and name.
        if (drop_weapon != -1 && wea_init_scr.WeaInit.weapon_status[drop_weapon] == 0) {
            Player_Stat.PlayerStat.drop_item_spr.sprite = wea_init_scr.WeaInit.item_spr[drop_weapon];
            Player_Stat.PlayerStat.drop_item_name.text = "" + wea_init_scr.WeaInit.weapon_name[drop_weapon];
            wea_init_scr.WeaInit.weapon_status[drop_weapon] = 1;
        }
        if (drop_armor != -1 && armor_init_scr.ArmInit.status[drop_armor] == 0) {
            Player_Stat.PlayerStat.drop_item_spr.sprite = armor_init_scr.ArmInit.item_spr[drop_armor];
            Player_Stat.PlayerStat.drop_item_name.text = "" + armor_init_scr.ArmInit.Names[drop_armor];
            armor_init_scr.ArmInit.status[drop_armor] = 1;
        }
        // Accessories stack, so this grants a copy while fewer than 3 are held; weapons, armour
        // and art only grant when their status is 0.
        if (drop_acces != -1 && acc_init_scr.AccInit.acc_have[drop_acces] < 3) {
            Player_Stat.PlayerStat.drop_item_spr.sprite = acc_init_scr.AccInit.acc_spr[drop_acces];
            Player_Stat.PlayerStat.drop_item_name.text = "" + acc_init_scr.AccInit.acc_name[drop_acces];
            acc_init_scr.AccInit.acc_have[drop_acces]++;
        }
        if (drop_art != -1 && art_init_scr.ArtInit.art_status[drop_art] == 0) {
            Player_Stat.PlayerStat.drop_item_spr.sprite = art_init_scr.ArtInit.art_sprite[drop_art];
            Player_Stat.PlayerStat.drop_item_name.text = "" + art_init_scr.ArtInit.art_name[drop_art];
            art_init_scr.ArtInit.art_status[drop_art] = 1;
            art_init_scr.ArtInit.art_upgrade[drop_art] = 1;
        }
    }

    /// <summary>
    /// The open flag is set at the start, before any wait, so the check in OnTriggerEnter2D blocks
    /// a second start during the delays.
    /// </summary>
    public IEnumerator Open_Chest2() {
        chest_anim.Play("chest_open"+ches_anim_number, 0, 0);
        Player_Stat.PlayerStat.Source_Sound1.PlayOneShot(Player_Stat.PlayerStat.Audio_Clip[6], 0.7f);
        Player_Stat.PlayerStat.chest_open[chest_number] = true;

        // The art piece is not given here: the spawned drop_item_scr has art_drop set and grants
        // it when the player picks it up.
        if (drop_art != -1 && art_init_scr.ArtInit.art_status[drop_art] < 1) {
            yield return new WaitForSeconds(0.6f);

            GameObject drop_loot = Instantiate(Item_Drop);
            drop_loot.transform.SetParent(drop_position_obj);
            // SetParent keeps world scale by changing the local scale, so the prefab's local scale
            // is put back.
            drop_loot.transform.localScale = Item_Drop.transform.localScale;
            drop_loot.transform.position = gameObject.transform.position;

            drop_loot.GetComponent<drop_item_scr>().first_pos = gameObject.transform.position;
            drop_loot.GetComponent<drop_item_scr>().item_spr.sprite = art_init_scr.ArtInit.art_sprite[drop_art];
            drop_loot.GetComponent<drop_item_scr>().item_name.text = "" + art_init_scr.ArtInit.art_name[drop_art];
            drop_loot.GetComponent<drop_item_scr>().item_number = drop_art;
            drop_loot.GetComponent<drop_item_scr>().art_drop = true;
            drop_loot.GetComponent<drop_item_scr>().gold_drop = false;
            // Must come after the flags are set, because MOVE_START reads them to pick what is
            // shown.
            drop_loot.GetComponent<drop_item_scr>().MOVE_START();
        }
        StartCoroutine(Gold_Drop());
    }

    public IEnumerator Gold_Drop() {
        for (ushort i = 0; i < 5; i++) {
            yield return new WaitForSeconds(0.2f);
            GameObject drop_loot = Instantiate(Item_Drop);
            drop_loot.transform.SetParent(drop_position_obj);
            drop_loot.transform.localScale = Item_Drop.transform.localScale;
            drop_loot.transform.position = gameObject.transform.position;
            drop_item_scr drops = drop_loot.GetComponent<drop_item_scr>();
            drops.first_pos = gameObject.transform.position;
            drops.art_drop = false;
            drops.gold_drop = true;

            Player_Stat.PlayerStat.Source_Sound2.PlayOneShot(Player_Stat.PlayerStat.Audio_Clip[7], 0.7f);
            // Integer Random.Range excludes its maximum. For drop_gold 100 each piece is 20 +
            // Range(2,3) = 22, so 110 in total. For 300 each piece is 60 + 6..9. Below 30 both
            // bounds are 0 and each piece is 0.
            int gold_take = drop_gold / 5 + Random.Range(drop_gold / 50, drop_gold/30);
            drops.gold_value = gold_take;

            drops.MOVE_START();
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Player"){
            if (Player_Stat.PlayerStat.chest_open[chest_number] == false){
                StartCoroutine(Open_Chest2());
            }
        }
    }
}
