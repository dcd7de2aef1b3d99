/*
 * Checks the items left on the ground: drops from a won fight's item roll, boss shards, gold and
 * chests, read back through the Drops helper as Item_Drop(Clone) objects. Each pickup is a touch
 * by the Player, and totals are compared with the starting run, which holds no gold or shards.
 */
using System.Linq;
using Xunit;

public class LootTests : Play
{
    [Fact]
    public void Touching_each_kind_of_drop_adds_it_once()
    {
        NewGame();
        Stat.drop_wea = 1;
        Stat.drop_arm = 2;
        Stat.drop_acc = 3;
        // drop_procent 100 makes the item roll succeed, so one drop each for the weapon, armour
        // and accessory numbers set above.
        Stat.drop_procent = 100;
        Do("call Player_Stat TRY_GET_ITEM");
        Battle.Mon_Shard = 4;
        Do("call Player_Stat GAIN_BOSS_SHARD");
        Do("touch chest_scr#1");
        Wait(2);
        drop_item_scr[] drops = Drops();
        // Weapon, armour, accessory, shard, the chest's artifact and its five gold pieces make ten
        // drops.
        Assert.Equal(1 + 1 + 1 + 1 + 1 + 5, drops.Length);
        foreach (drop_item_scr drop in drops)
        {
            // Touching every drop twice still counts each one once.
            Program.Touch(drop.gameObject, "Player");
            Program.Touch(drop.gameObject, "Player");
        }
        Assert.Equal(1, wea_init_scr.WeaInit.weapon_status[1]);
        Assert.Equal(1, armor_init_scr.ArmInit.status[2]);
        Assert.Equal(1, acc_init_scr.AccInit.acc_have[3]);
        Assert.Equal(1, art_init_scr.ArtInit.art_status[8]);
        Assert.Equal("Healing Flask", Stat.drop_item_name.text);
        Assert.Equal(drops.Single(d => d.shard_drop).shard_value, Stat.Stat_Shard);
        Assert.InRange(Stat.Stat_Shard, 4, 7);
        Assert.Equal(drops.Where(d => d.gold_drop).Sum(d => d.gold_value), Stat.Stat_Gold);
        Assert.InRange(Stat.Stat_Gold, 5 * 200, 5 * 233);
        // Within 0.6 seconds every picked-up drop is gone from the ground.
        Wait(0.6);
        Assert.Empty(Drops());

        // A monster with less than 5 gold drops pieces worth 1 each.
        Battle.Mon_Gold = 3;
        // No shards this time, so every drop that appears is a gold piece.
        Battle.Mon_Shard = 0;
        Stat.drop_gold_take = 0;
        Do("call Player_Stat GAIN_LOOT");
        Wait(1.5);
        Assert.Equal(new[] { 1, 1, 1 }, Drops().Select(d => d.gold_value));
    }

    [Fact]
    public void An_owned_item_stays_on_the_ground()
    {
        NewGame();
        Stat.drop_wea = 1;
        Stat.drop_procent = 100;
        Do("call Player_Stat TRY_GET_ITEM");
        // The weapon becomes owned after the drop appears, so touching it neither picks it up nor
        // opens the drop window.
        wea_init_scr.WeaInit.weapon_status[1] = 1;
        Wait(0.3);
        Program.Touch(Drops().Single().gameObject, "Player");
        Wait(0.1);
        Assert.Single(Drops());
        Assert.False(Stat.drop_canv.activeSelf);
    }

    [Fact]
    public void A_closed_chest_opens_for_good_and_drops_its_artifact_and_gold()
    {
        NewGame();
        Do("touch chest_scr#1");
        Assert.True(Stat.chest_open[1]);
        Assert.Equal("chest_open1", Obj("chest_scr#1").GetComponent<chest_scr>().chest_anim.state);
        Wait(1.7);
        Assert.Single(Drops(), d => d.art_drop && d.item_number == 8);
        Assert.Equal(5, Drops().Count(d => d.gold_drop));

        // An opened chest stays open: touching it again adds nothing to the six drops already
        // there.
        Do("touch chest_scr#1");
        Wait(2);
        Assert.Equal(6, Drops().Length);

        Do("touch chest_scr#0");
        Wait(1.1);
        Assert.Equal(11, Drops().Length);
        // Chest 0 adds five more drops, and nothing was picked up, so artifact 8 is still not
        // owned.
        Assert.Equal(0, art_init_scr.ArtInit.art_status[8]);
    }
}
