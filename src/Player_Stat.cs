/*
 * Holds the player's base stats, run and lifetime counters, audio settings and UI references, and
 * drives the overworld loop from one scene object reached through the static PlayerStat. Awake
 * sets starting stats, initialises the weapon, armor, accessory and artifact singletons, then
 * calls CHANGE_ALL_STATUS. That method folds those tables, character bonuses and the active
 * equipment set into the Sum_ values and crit/combo, and redraws the menus. Each frame Update
 * counts timetobattle down while the player walks, rolls for an encounter and levels up from
 * Cur_EXP. After fights GAIN_LOOT and TRY_GET_ITEM spawn drop prefabs, and the game-over timer
 * chain ends in Game_Over, which adds run counters into the All_ totals.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Player_Stat : MonoBehaviour
{
	public int[] acc_eq_button_status = {1,0,0,0,0,0};
	
	/// <summary>
	/// Static handle assigned in the constructor; this class's own coroutines and other scripts
	/// read fields through it, so the most recently constructed instance is the one they all see.
	/// </summary>
	public static Player_Stat PlayerStat;

	public Transform acc_b_container;
	public GameObject acc_eq_button;
	
	public bool battle_begin;//начало боя
	public bool boss_fight;
	public bool Map_Load;

	public GameObject battle_menu;
	public GameObject danger_menu;
	public Image battle_wea_spr;

	public bool[] boss_status;//определяем статус страшилы после запуска игры
	public GameObject Camera_obj;
	public bool[] chest_open;//определяем сундуки после запуска игры

	public GameObject choose_char_menu;
	public Text Crit_Double_text;
	/// <summary>
	/// Experience banked toward the next level; LEVEL_GAIN subtracts level costs from it, and
	/// Update calls LEVEL_GAIN while it exceeds Stat_EXP.
	/// </summary>
	public long Cur_EXP;//
	public int drop_acc;//выпавший аксессуар
	public int[] boss_drop_acc;//выпавший аксессуар у боссов
	public int[] boss_drop_procent;//выпавший аксессуар у боссов
	public int drop_arm;

	public GameObject drop_canv;//предмет для выпадения
	/// <summary>
	/// Running total of gold handed out by Gold_Drop pieces, compared with Mon_Gold to decide
	/// whether another piece spawns.
	/// </summary>
	public int drop_gold_take;
	public Text drop_item_name;
	public Image drop_item_spr;//тоже самое в смэллах
	/// <summary>
	/// Percent chance used by TRY_GET_ITEM for the weapon, armor and ordinary accessory rolls,
	/// scaled up by the artifact drop bonus.
	/// </summary>
	public int drop_procent;
	public int drop_wea;
	public GameObject Enemy_Obj;
	public GameObject Zone_5;
	public Text Equip_Arm_Dp;
	public Text Equip_Arm_Drp;
	public Text Equip_Arm_Name;//текст имени выбранного предмета
	public Image Equip_Arm_spr;//спрайт выбранного предмета
	public Text Equip_Crit_Double_text;
	public Text Equip_Left_text;//текст в менюшке
	public Text Equip_Right_text;//
	/// <summary>
	/// Index of the active equipment set; it selects the entry in set_wea_equip, set_arm_equip and
	/// set_acc_equip, which Awake sizes to four, so it must stay within 0 to 3.
	/// </summary>
	public int equip_set_number;
	public Text Equip_Wea_Ap;
	public Text Equip_Wea_Arp;
	public Text Equip_Wea_Name;
	public Image Equip_Wea_spr;
	public GameObject first_menu_obj;
	public GameObject First_Menu_Down;
	public Animator First_menu_tp;
	public GameObject Item_Drop;//дроп вещички

	public Text Left_text;
	public GameObject loading_menu;//лодингъ?

	//основное окно
	public Text Main_Energy;
	public Text Main_Gold;//текст золота
	public Text Main_Level;//текст уровня
	public Text Main_Shard;//текст осколков
	public Text Main_Honor;
	public int Max_level;//максимальный пройденный уровень
	public GameObject Monster_Portal;
	public Transform obj_container;
	public GameObject Player_obj;
	public SpriteRenderer Player_spr;

	//новый спрайт для бросков
	public Animator Player_tp;
	public GameObject Player_tp_obj;
	public GameObject quit_menu;

	public Text Right_text;
	public int run_boss_defeat;
	public Text run_boss_defeat_txt;
	public int run_death;
	public Text run_death_txt;
	public long run_exp;
	public Text run_exp_txt;
	public int run_gold_gain;
	public Text run_gold_gain_txt;
	public Text run_gold_txt;
	public int run_honor;
	public Text run_honor_txt;
	public Text run_level_txt;
	public int run_shard_gain;
	public Text run_shard_gain_txt;
	public int run_total_battle;
	public Text run_total_battle_txt;

	public long All_exp;
	public int All_time_played;
	public int All_death;
	public int All_boss_defeat;
	public int All_total_battle;
	public long All_top_damage;
	public long All_gold;
	public int All_shard;
	public int All_Honor;
	public int All_Weapon;
	public int All_Armor;
	public int All_Acc;
	public int All_Art;
	public long Top_damage;

	public Text All_level_txt;
	public Text All_exp_txt;
	public Text All_time_played_txt;
	public Text All_death_txt;
	public Text All_boss_defeat_txt;
	public Text All_total_battle_txt;
	public Text All_top_damage_txt;
	public Text All_gold_txt;
	public Text All_shard_txt;
	public Text All_Honor_txt;
	public Text All_Weapon_txt;
	public Text All_Armor_txt;
	public Text All_Acc_txt;
	public Text All_Art_txt;

	/// <summary>
	/// Awake builds four sets of six slots each and fills every slot with -1.
	/// </summary>
	public int[][] set_acc_equip;//номер аксессуара на первый 1/2/3 слот
	public int[] set_arm_equip;//номер брони на первый 1/2/3 слот
	/// <summary>
	/// Weapon index per equipment set; Awake leaves all four at 0, so CHANGE_ALL_STATUS reads
	/// weapon and armor entry 0 until something else is assigned.
	/// </summary>
	public int[] set_wea_equip;//номер оружия на первый 1/2/3 слот
	public int Stat_Agi;
	public int Stat_Ap;
	public float Stat_bonus_gold;

	//переменные игрока с учетом эквипа, для сохранения
	public int Stat_Crit;
	public int Stat_Double;
	/// <summary>
	/// Added unchanged to both Stat_Crit and Stat_Double.
	/// </summary>
	public int Zone_bonus_Crit_Double;
	public int Stat_Dp;
	public int Stat_Energy;
	/// <summary>
	/// Experience needed for the next single level; starts at 100 and grows by 3 per level gained.
	/// </summary>
	public long Stat_EXP;
	public int Stat_Gold;
	public int Stat_Honor;
	public int Stat_Hp;
	public int Stat_level;
	public int Stat_Luc;
	public int Stat_point;
	public int Stat_Shard;
	public GameObject Status_Plus;

    //menu
    public int Music_number;//переменная хранит номер музыки для проигрывания
    public bool On_Music;
    public bool On_Sounds;
    public float Volume_Music;//переменная хранит значение слайдера музыки
    public float Volume_Sounds;//переменная хранит значение слайдера громкости

    public AudioSource Source_Music;
    public AudioSource Source_Sound1;
    public AudioSource Source_Sound2;
    public AudioClip[] Audio_Clip; 

    public Slider Slider_Sounds;
    public Slider Slider_Music;
    public Image Music_b;
    public Image Sound_b;
    public Sprite On_spr;
    public Sprite Off_spr;

    public SpriteRenderer Player_global_sprite;
    public GameObject Teleport_player_spr;

	//переменные игрока без эквипа
	public int Sum_Stat_Hp;
	public int Sum_Stat_Luc;
	public int Sum_Stat_Agi;
	public int Sum_Stat_Ap;
	public int Sum_Stat_Dp;

	public float summ_Crit;
	public float summ_Double;

    public int Summ_Energy;
    /// <summary>
    /// Encounter countdown read by Update; Awake starts it at 10000 and START_TIMER raises it to
    /// 1000000.
    /// </summary>
    public int timetobattle;
	/// <summary>
	/// Base threshold for the encounter roll, lowered by the accessory encounter-slowing percent.
	/// </summary>
	public int timetobattle_line = 5;
	/// <summary>
	/// Costs of the next 1000, 100 and 10 levels, recomputed on every LEVEL_GAIN call.
	/// </summary>
	public long sum_player_exp1000;
	public long sum_player_exp100;
	public long sum_player_exp10;
	public GameObject White_Canv;

	//тест
	public GameObject Dung_Shadow;
	public Text zone_text_bonus;
	public Text zone_text_lvl;
	public bool Check_Zone = true;

	private drop_item_scr dropItem;//скрипт на котором будет работать выпадающий предмет

	// TIMER GAME OVER
	public GameObject Map_Up;
	public GameObject Map_Down;
	public GameObject Map_Object;
	public GameObject Canvas_Timer;
	public Text Timer_game_over;
	/// <summary>
	/// Seconds left on the game-over countdown shown in Timer_game_over.
	/// </summary>
	public int Timer;
	public bool Game_Over_Status;
	
	//ADS
	public AdMob_Manager GoogleAdsScript;

	/// <summary>
	/// Assigning the static here lets other scripts reach this object as soon as it is constructed,
	/// before Awake runs.
	/// </summary>
	public Player_Stat()
	{
		PlayerStat = this;
	}
	
	/// <summary>
	/// Starts the game-over countdown. Pushing timetobattle far above the 9300 spawn gate, where
	/// walking lowers it by only 1 per frame, keeps Update from starting a fight while the timer
	/// runs.
	/// </summary>
	public void START_TIMER() {
		Game_Over_Status = true;
		timetobattle = 1000000;
		Canvas_Timer.SetActive(true);
		
		Timer_game_over.text = "" + 5;
		Timer = 5;
		
		music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[7];
		music_play.MusicInit.Music_source.Play();
		StartCoroutine(TIMER_GO());
	}
	
	/// <summary>
	/// Restarts itself once per second rather than looping. Timer 5 ticks down through 4, 3, 2, 1
	/// and 0, each tick with a sound.
	/// </summary>
	public IEnumerator TIMER_GO() {
		yield return new WaitForSeconds(1);
		Timer--;
		Timer_game_over.text = "" + Timer;
		PlayerStat.Source_Sound1.PlayOneShot (PlayerStat.Audio_Clip[5], 0.7f);
		if (Timer > 0) {
			StartCoroutine(TIMER_GO());
		}
		else {
			// After the last tick one more second passes, so START_TIMER to Game_Over_Start takes
			// about six seconds; Game_Over_Status goes false just before the game-over sequence
			// starts.
			yield return new WaitForSeconds(1);
			Canvas_Timer.SetActive(false);
			Battle_script.Battle_stat.black_fon2.SetActive(true);
			Game_Over_Status = false;
			Game_Over_Start();
		}
	}

	//обновляем информацию о статусах всех вещей и отображаем в меню снаряжения
	public void CHANGE_ALL_STATUS()
	{
		//обновляем инфу о последнем снаряжении кем биться
		Main_Gold.text = "" + Stat_Gold;
		Main_Level.text = "" + Stat_level;
		//shard
		Summ_Energy = Stat_Energy + acc_init_scr.AccInit.Acc_Summ_Energy;
		// Energy on the main panel is base energy plus the accessory energy total.
		Main_Energy.text = "" + Summ_Energy;
		Main_Shard.text = "" + Stat_Shard;
		Main_Honor.text = "" + Stat_Honor;
		
		// The zone bonus text is copied only when a monster is set and it is not a boss, so a boss
		// fight leaves the previous text in place.
		if(Battle_script.Battle_stat.Monster_Stat != null)
		{
			if (Battle_script.Battle_stat.Monster_Stat.Boss_Trigger == false) {
				zone_text_bonus.text = Battle_script.Battle_stat.Monster_Stat.zone_text_bonus.text;
			}
		}
		
		// HP, AGI and LUC are (base + accessory total) scaled by the chosen character's bonus and
		// truncated to int.
		Sum_Stat_Hp = (int)((Stat_Hp + acc_init_scr.AccInit.Acc_Summ_Hp) * first_menu.FirstMenu.Char_Bonus_HP);
		// AP is (accessory + base + weapon AP + weapon AP × forge / 10) × (weapon ARP + 5 × forge)
		// / 100 × character bonus × (1 + artifact attack / 100). Example: base 35, no accessories,
		// weapon AP 10, forge 2, ARP 100, bonus 1, artifact 0 gives 47 × 1.1 = 51.7, stored as 51.
		// ARP works as a percent multiplier, so ARP 0 with forge 0 makes AP 0.
		Sum_Stat_Ap = (int)(((acc_init_scr.AccInit.Acc_Summ_Ap + Stat_Ap +
			wea_init_scr.WeaInit.weapon_ap[PlayerStat.set_wea_equip[PlayerStat.equip_set_number]] +
			(wea_init_scr.WeaInit.weapon_ap[PlayerStat.set_wea_equip[PlayerStat.equip_set_number]] *
			wea_init_scr.WeaInit.weapon_forge[PlayerStat.set_wea_equip[PlayerStat.equip_set_number]] / 10f)) *
			((wea_init_scr.WeaInit.weapon_arp[PlayerStat.set_wea_equip[PlayerStat.equip_set_number]] +
			(5f*wea_init_scr.WeaInit.weapon_forge[PlayerStat.set_wea_equip[PlayerStat.equip_set_number]])) / 100f) *
			first_menu.FirstMenu.Char_Bonus_AP)*(1+art_init_scr.ArtInit.art_atk/100f)); //fake
		// DP follows the same shape as AP, using the armor's dp, drp and forge level and the
		// artifact defence percent.
		Sum_Stat_Dp = (int) (((acc_init_scr.AccInit.Acc_Summ_Dp + Stat_Dp +
			armor_init_scr.ArmInit.dp[ PlayerStat.set_arm_equip[PlayerStat.equip_set_number]] +
			(armor_init_scr.ArmInit.dp[ PlayerStat.set_arm_equip[PlayerStat.equip_set_number]] *
			armor_init_scr.ArmInit.weapon_forge[ PlayerStat.set_arm_equip[PlayerStat.equip_set_number]] / 10f )) *
			((armor_init_scr.ArmInit.drp[ PlayerStat.set_arm_equip[PlayerStat.equip_set_number]] +
			(5f*armor_init_scr.ArmInit.weapon_forge[ PlayerStat.set_arm_equip[PlayerStat.equip_set_number]])) / 100f ) *
			first_menu.FirstMenu.Char_Bonus_DP)*(1+art_init_scr.ArtInit.art_def/100f));
		Sum_Stat_Agi = (int) ((Stat_Agi + acc_init_scr.AccInit.Acc_Summ_Agi) * first_menu.FirstMenu.Char_Bonus_AGI);
		Sum_Stat_Luc = (int) ((Stat_Luc + acc_init_scr.AccInit.Acc_Summ_Luc) * first_menu.FirstMenu.Char_Bonus_LUC);

		// Square root gives diminishing returns: LUC 100 gives 1 + 10 / 60 ≈ 1.167 gold
		// multiplier.
		Stat_bonus_gold = 1 + Mathf.Sqrt( Sum_Stat_Luc ) / 60;
		// Crit starts at 10 and adds round(√LUC / 35) plus √AGI / 35 before truncation. With LUC 1
		// and AGI 1 both terms are tiny and crit stays 10 before bonuses. Character, artifact,
		// accessory and zone bonuses are added as whole numbers.
		Stat_Crit = (int) (10 + Mathf.Round( Mathf.Sqrt( Sum_Stat_Luc ) / 35) + Mathf.Sqrt( Sum_Stat_Agi ) / 35 ) + first_menu.FirstMenu.Char_Bonus_CRIT + (int) art_init_scr.ArtInit.art_crit + acc_init_scr.AccInit.Acc_Summ_Crit + Zone_bonus_Crit_Double;
		// Combo is 10 + √AGI / 25 truncated, e.g. AGI 625 gives 11, plus the same kinds of flat
		// bonuses as crit.
		Stat_Double = (int) (10 + Mathf.Sqrt( Sum_Stat_Agi ) / 25 )  + first_menu.FirstMenu.Char_Bonus_COMBO + (int) art_init_scr.ArtInit.art_doublehit + acc_init_scr.AccInit.Acc_Summ_Double + Zone_bonus_Crit_Double;

		// Movement speed is 0.05 raised by the artifact speed percent; Player_Wait restores this
		// value after its pause.
		char_controll.char_control.char_speed = 0.05f * (1 + art_init_scr.ArtInit.speed_pot/100f);

		//textовка
		Left_text.text = "HP " + Stat_Hp + " +(" + (Sum_Stat_Hp - Stat_Hp) + ")" +
			"\nAP " + Stat_Ap + " +(" + (Sum_Stat_Ap - Stat_Ap) + ")" +
			"\nDP " + Stat_Dp + " +(" + (Sum_Stat_Dp - Stat_Dp) + ")";
		// Each stat shows its base value and, in brackets, Sum minus base; base AP 35 with
		// Sum_Stat_Ap 51 reads AP 35 +(16).
		Right_text.text = "AGI " + Stat_Agi + " +(" + (Sum_Stat_Agi - Stat_Agi) + ")" +
			"\nLUC " + Stat_Luc + " +(" + (Sum_Stat_Luc - Stat_Luc) + ")";
		Crit_Double_text.text = "CRIT " + Stat_Crit + "%   COMBO " + Stat_Double + "%";
		

		// The plus marker shows only while unspent stat points remain.
		if (Stat_point > 0) {Status_Plus.SetActive(true);}
		else {Status_Plus.SetActive(false);}
		
		// The monster portal is visible only while the accessory equip count at that index is
		// above zero.
		if (acc_init_scr.AccInit.acc_equip_count[63] > 0) {
			Monster_Portal.SetActive(true);
		}
		else {
			Monster_Portal.SetActive(false);
		}
		
		// Every lookup below indexes the weapon and armor tables with the active set's entry, so
		// those entries must be valid indices into the tables filled by the init scripts.
		Equip_Wea_spr.sprite = wea_init_scr.WeaInit.item_spr[PlayerStat.set_wea_equip[PlayerStat.equip_set_number]];
		Equip_Wea_Name.text = "" + wea_init_scr.WeaInit.weapon_name[PlayerStat.set_wea_equip[PlayerStat.equip_set_number]];
		Equip_Wea_Ap.text = "" + wea_init_scr.WeaInit.weapon_ap[PlayerStat.set_wea_equip[PlayerStat.equip_set_number]];
		Equip_Wea_Arp.text = "" + wea_init_scr.WeaInit.weapon_arp[PlayerStat.set_wea_equip[PlayerStat.equip_set_number]] + "%";

		Equip_Arm_spr.sprite = armor_init_scr.ArmInit.item_spr[PlayerStat.set_arm_equip[PlayerStat.equip_set_number]];
		Equip_Arm_Name.text = "" + armor_init_scr.ArmInit.Names[PlayerStat.set_arm_equip[PlayerStat.equip_set_number]];
		Equip_Arm_Dp.text = "" + armor_init_scr.ArmInit.dp[PlayerStat.set_arm_equip[PlayerStat.equip_set_number]];
		Equip_Arm_Drp.text = "" + armor_init_scr.ArmInit.drp[PlayerStat.set_arm_equip[PlayerStat.equip_set_number]] + "%";

		//textовка
		Equip_Left_text.text = "HP " + Stat_Hp + " +(" + (Sum_Stat_Hp - Stat_Hp) + ")" +
			"\nAP " + Stat_Ap + " +(" + (Sum_Stat_Ap - Stat_Ap) + ")" +
			"\nDP " + Stat_Dp + " +(" + (Sum_Stat_Dp - Stat_Dp) + ")";
		Equip_Right_text.text = "AGI " + Stat_Agi + " +(" + ((0)) + ")" +
			"\nLUC " + Stat_Luc + " +(" + ((0)) + ")";
		//textовка
		Equip_Crit_Double_text.text = "CRIT: " + Stat_Crit + "%   COMBO: " + Stat_Double + "%";

		// Walks the static lists of weapon buttons, armor buttons and chests so each redraws from
		// the values just computed; an empty list is skipped. The accessory panel and battle
		// weapon sprite follow.
		foreach (wea_but_scr tmp in wea_but_scr.wea_button) {
			tmp.Update_Info();
		}
		foreach (arm_but_scr tmp in arm_but_scr.arm_button) {
			tmp.Update_Info();
		}
		foreach (chest_scr tmp in chest_scr.chests) {
			tmp.Update_Info();
		}
		acc_init_scr.AccInit.Update_Info();
		battle_wea_spr.sprite = wea_init_scr.WeaInit.item_spr[PlayerStat.set_wea_equip[PlayerStat.equip_set_number]];
	}

	//меняем Crit Double при использовании аксессуаров
	public void Change_Crit()
	{
		// Recomputes only crit and combo from the Sum_Stat_Luc and Sum_Stat_Agi left by the last
		// CHANGE_ALL_STATUS, so accessory changes show without a full refresh. These formulas must
		// stay identical to the ones there.
		Stat_Crit = (int) (10 + Mathf.Round( Mathf.Sqrt( Sum_Stat_Luc ) / 35) + Mathf.Sqrt( Sum_Stat_Agi ) / 35 ) + first_menu.FirstMenu.Char_Bonus_CRIT + (int) art_init_scr.ArtInit.art_crit + acc_init_scr.AccInit.Acc_Summ_Crit + Zone_bonus_Crit_Double;
		Stat_Double = (int) (10 + Mathf.Sqrt( Sum_Stat_Agi ) / 25 )  + first_menu.FirstMenu.Char_Bonus_COMBO + (int) art_init_scr.ArtInit.art_doublehit + acc_init_scr.AccInit.Acc_Summ_Double + Zone_bonus_Crit_Double;

		Crit_Double_text.text = "CRIT " + Stat_Crit + "%   COMBO " + Stat_Double + "%";
	}

	//ползунок музыки
	public void Music_Slide() //определяет уровень громкости музыки
	{
		Volume_Music = Slider_Music.value; //меняет в переменной значение слайдера
		// Dividing by 20 means slider value 20 gives full volume 1.0 and 10 gives 0.5.
		Source_Music.volume = Volume_Music / 20;//уровень громкости музыки для клипа равен привязанной переменной
	}
	//ползунок звуков

	public void Sounds_Slide ()  //аналогично с громкостью звуков
	{   Volume_Sounds = Slider_Sounds.value;
		// Sound effects divide by 10, so both sources reach full volume at slider value 10.
		Source_Sound1.volume = Volume_Sounds / 10;
		Source_Sound2.volume = Volume_Sounds / 10;
	}

	/// <summary>
	/// Toggles on the On_Sounds flag, not on the sources' mute state, so the flag must start in
	/// step with how the sources are muted.
	/// </summary>
	public void Sounds_Off () //включение и отключение звуков
	{   if (On_Sounds == false) 
			{Sound_b.sprite = On_spr;                
			Source_Sound1.mute = false;     
			Source_Sound2.mute = false;
			On_Sounds = true;
			}   
		else
			{Sound_b.sprite = Off_spr;
			Source_Sound1.mute = true;           
			Source_Sound2.mute = true;
			On_Sounds = false;
			}
	}//кнопка выключения екадных звуков

	/// <summary>
	/// Same toggle pattern as Sounds_Off, for the single music source and the On_Music flag.
	/// </summary>
	public void Music_Off () //включение и выключение музыки
	{   if (On_Music == false) 
		{Music_b.sprite = On_spr;                
		Source_Music.mute = false;              
		On_Music = true;
		}     
		else 
		{Music_b.sprite = Off_spr;
		Source_Music.mute = true;   
		On_Music = false;
		}     
	}//кнопка включения выключения музыки 

	/// <summary>
	/// Used by LOAD_GAME. Music_number must be a valid index into Music_clip when the three-second
	/// wait ends.
	/// </summary>
	public IEnumerator Continue_Wait () //функция игры 
	{   loading_menu.SetActive(true);//показываем экран загрузки   
		music_play.MusicInit.Music_source.Pause();//ставим музыку на паузу     
		yield return new WaitForSeconds(3);//ждем 3 секунды     
		music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[Music_number]; //запускаем музыку, согласно нажатой кнопки карты       
		music_play.MusicInit.Music_source.Play();      //запускаем звук снова    
		First_Menu_Down.SetActive(false);//убираем основку меню     
		loading_menu.SetActive(false);//убираем экран загрузки 
	}
	
	//получение лута
	public void GAIN_LOOT()
	{
		// Gold always drops after a kill.
		StartCoroutine (Gold_Drop());
		// Shards need the monster to carry some and a roll to pass; integer Random.Range excludes
		// its upper bound, so the roll is 1 to 99 and 20 of those values pass.
		if (Battle_script.Battle_stat.Mon_Shard>0 && UnityEngine.Random.Range(1,100) <= 20) {
			StartCoroutine (Shard_Drop());
		}
	}

	/// <summary>
	/// Starts a shard drop without the chance roll used in GAIN_LOOT.
	/// </summary>
	public void GAIN_BOSS_SHARD()
	{
		StartCoroutine (Shard_Drop());
	}

	/// <summary>
	/// Redraws only the run gold gained, current gold and run shard labels; Game_Over fills the
	/// other run labels.
	/// </summary>
	public void GAME_OVER_UPDATEINFO()
	{		
		PlayerStat.run_gold_gain_txt.text = "" + PlayerStat.run_gold_gain;
		PlayerStat.run_gold_txt.text = "" + PlayerStat.Stat_Gold;
		PlayerStat.run_shard_gain_txt.text = "" + PlayerStat.run_shard_gain;
	}

	public IEnumerator Gold_Drop()
	{
		// Each piece waits 0.2 s, so a kill worth several pieces spawns them one after another.
		yield return new WaitForSeconds(0.2f);//убиваем монстра

		GameObject drop_loot = Instantiate (Item_Drop);
		drop_loot.transform.SetParent (obj_container);
		drop_loot.transform.localScale = Item_Drop.transform.localScale;
		
		// The piece appears up to 0.2 above the player, while first_pos records the player's exact
		// position.
		Vector3 first_pos = new Vector3 (Player_obj.transform.position.x, Player_obj.transform.position.y + UnityEngine.Random.Range (0.0f, 0.2f), Player_obj.transform.position.z);
		drop_loot.transform.position = first_pos;
		
		// dropItem always points at the newest spawned drop; earlier drops keep running on their
		// own components.
		dropItem = drop_loot.GetComponent<drop_item_scr> (); 
		dropItem.first_pos = Player_obj.transform.position;
		dropItem.art_drop = false;
		dropItem.shard_drop = false;
		dropItem.gold_drop = true;
		PlayerStat.Source_Sound1.PlayOneShot (PlayerStat.Audio_Clip[7], 0.7f);
		
		int gold_take;
		// Integer division throughout: Mon_Gold 300 gives 60 plus 10 to 29, so 70 to 89 per piece,
		// and the restart below spawns four or five pieces. The last piece is not trimmed, so the
		// total handed out can pass Mon_Gold.
		gold_take = Battle_script.Battle_stat.Mon_Gold/5 + (UnityEngine.Random.Range(Battle_script.Battle_stat.Mon_Gold/30, Battle_script.Battle_stat.Mon_Gold/10));
		// With Mon_Gold from 1 to 4 the sum above is 0, so each piece is worth 1 instead.
		if (gold_take == 0 && Battle_script.Battle_stat.Mon_Gold > 0) gold_take = 1;
		dropItem.gold_value = gold_take;
		drop_gold_take = drop_gold_take + gold_take;
		
		dropItem.MOVE_START ();
		// The coroutine restarts itself every 0.2 s until the total handed out reaches Mon_Gold.
		// drop_gold_take is not reset here, so it must be cleared elsewhere between fights, or
		// later fights drop fewer pieces.
		if ((Battle_script.Battle_stat.Mon_Gold - drop_gold_take)>0)StartCoroutine (Gold_Drop());
	}
	
	public IEnumerator Shard_Drop()
	{
		yield return new WaitForSeconds(0.2f);//убиваем монстра
		
		GameObject drop_loot = Instantiate (Item_Drop);
		drop_loot.transform.SetParent (obj_container);
		drop_loot.transform.localScale = Item_Drop.transform.localScale;
		
		Vector3 first_pos = new Vector3 (Player_obj.transform.position.x, Player_obj.transform.position.y + UnityEngine.Random.Range (0.0f, 0.2f), Player_obj.transform.position.z);
		drop_loot.transform.position = first_pos;
		
		dropItem = drop_loot.GetComponent<drop_item_scr> (); 
		dropItem.first_pos = Player_obj.transform.position;
		dropItem.art_drop = false;
		dropItem.gold_drop = false;
		dropItem.shard_drop = true;

		// Random.Range excludes its upper bound, so Mon_Shard 5 yields 5 to 9 shards in a single
		// piece; Mon_Shard 0 yields 0.
		int shard_take = Battle_script.Battle_stat.Mon_Shard + (UnityEngine.Random.Range(0, Battle_script.Battle_stat.Mon_Shard));
		dropItem.shard_value = shard_take;

		dropItem.MOVE_START ();
	}

	//просчет опыта чтобы подняться, основывается на сумме опыта получаемого с убийства
	public void LEVEL_GAIN()
	{
		// The cost of the next N levels is the sum of the single-level costs Stat_EXP, Stat_EXP+3,
		// … Stat_EXP+3*(N-1). Example: Stat_EXP = 100 gives 10*100 + 3*(10*9/2) = 1135 for ten levels.
		sum_player_exp1000 = 1000*Stat_EXP + 3*(1000*999/2);
		sum_player_exp100 = 100*Stat_EXP + 3*(100*99/2);
		sum_player_exp10 = 10*Stat_EXP + 3*(10*9/2);
		// Only the largest affordable chunk is taken per call. Example: Stat_EXP 100 and Cur_EXP
		// 1200 skip the 1000 and 100 chunks, take ten levels for 1135, leaving Cur_EXP 65 and
		// Stat_EXP 130. Update calls again on later frames while Cur_EXP still exceeds Stat_EXP.
		if (Cur_EXP >= sum_player_exp1000)
		{
			Cur_EXP = Cur_EXP - sum_player_exp1000;
			Stat_level = Stat_level + 1000;			
			// Stat_EXP grows by 3 per level gained, as it does in the single-level branch.
			Stat_EXP = Stat_EXP + 1000 * 3;
			// Each level grants 5 stat points.
			Stat_point = Stat_point + 1000 * 5;
		}		
		else if (Cur_EXP >= sum_player_exp100)
		{
			Cur_EXP = Cur_EXP - sum_player_exp100;
			Stat_level = Stat_level + 100;			
			Stat_EXP = Stat_EXP + 100 * 3;
			Stat_point = Stat_point + 100 * 5;
		}
		else if (Cur_EXP >= sum_player_exp10)
		{
			Cur_EXP = Cur_EXP - sum_player_exp10;
			Stat_level = Stat_level + 10;			
			Stat_EXP = Stat_EXP + 10 * 3;
			Stat_point = Stat_point + 10 * 5;
		}
		else if (Cur_EXP >= Stat_EXP) 
		{
			// Only the single-level branch calls END_LVL_UP; the chunked branches do not.
			Cur_EXP = Cur_EXP - Stat_EXP;
			Stat_level += 1;			
			Stat_EXP = Stat_EXP + 3;
			Stat_point = Stat_point + 5;
			Battle_script.Battle_stat.END_LVL_UP ();
		}
	}

	public void LOAD_GAME()
	{
		// Continues a saved game. Artifact info is refreshed before CHANGE_ALL_STATUS because its
		// formulas read the artifact bonuses, and sprite frames are rebuilt first so frame 11
		// exists for the battle sprite.
		art_init_scr.ArtInit.Update_Info();
		//update on first game start
		char_controll.char_control.SpriteSet = first_menu.FirstMenu.char_spr [first_menu.FirstMenu.char_number];
		char_controll.char_control.CreateSpriteFrames ();
		Battle_script.Battle_stat.Player_battle_spr.sprite = char_controll.char_control.m_spriteFrames[11];
		CHANGE_ALL_STATUS();
		// The saved position is applied after the status refresh, then Continue_Wait covers the
		// switch with the loading screen.
		save_load_scr.LoadPosition ();
		StartCoroutine (Continue_Wait());
	}

	public void SAVE_GAME()
	{
		save_load_scr.Save ();
	}

	/// <summary>
	/// Starts a new game with the same sprite setup and refresh as LOAD_GAME, then reactivates
	/// every boss, resets the flags and runs Load_Wait and Tp_Player side by side.
	/// </summary>
	public void LOAD_START_GAME()
	{
		//обновляем инфу о последнем снаряжении кем биться
		char_controll.char_control.SpriteSet = first_menu.FirstMenu.char_spr [first_menu.FirstMenu.char_number];
		char_controll.char_control.CreateSpriteFrames ();
		Battle_script.Battle_stat.Player_battle_spr.sprite = char_controll.char_control.m_spriteFrames[11];
		CHANGE_ALL_STATUS();
		//закрываем всех боссов
		foreach (Zone_Coll tmp in Zone_Coll.Bosses) {
			tmp.Boss_Activate();
		}		
		// Same 100-entry reset as Awake: every boss flag true and every chest flag false.
		boss_status = Enumerable.Repeat(true, 100).ToArray();
		chest_open = Enumerable.Repeat(false, 100).ToArray();
		Battle_script.Battle_stat.Sound_Play.PlayOneShot(Battle_script.Battle_stat.Hit_Heal[13], 0.7f);
		StartCoroutine (Load_Wait());
		StartCoroutine (Tp_Player ());
	}

	/// <summary>
	/// The loading screen shows from 1 s to 4.5 s after the call. Tp_Player, running alongside,
	/// refreshes stats at 1 s and starts the teleport at 4 s, so the loading screen drops while
	/// that animation plays.
	/// </summary>
	public IEnumerator Load_Wait()
	{
		White_Canv.SetActive(false);//новая игра выключение рэд экрана
		yield return new WaitForSeconds(1);
		music_play.MusicInit.Music_source.Pause();//ставим музыку на паузу
		First_Menu_Down.SetActive(false);
		first_menu_obj.SetActive(false);
		choose_char_menu.SetActive(false);
		loading_menu.SetActive(true);//загружаем
		
		yield return new WaitForSeconds(0.5f);
		
		yield return new WaitForSeconds(3);//ждем 3 секунды
				
		music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[Music_number];//запускаем музыку, согласно нажатой кнопки карты
		music_play.MusicInit.Music_source.Play();//запускаем звук снова
		loading_menu.SetActive(false);//убираем экран загрузки
	}

	public void QUIT_TO_FIRST_MENU()
	{
		// Only reopens the first menu; nothing is saved here.
		First_Menu_Down.SetActive(true);
		first_menu_obj.SetActive(true);
	}

	public void QUIT_GAME()//обновление карты при выходе из игры
	{
		// Max_level keeps the highest Stat_level reached; raising it before Save puts the new best
		// into the save.
		if (Max_level <= Stat_level) {
			Max_level = Stat_level;
		}
		save_load_scr.Save ();
		Application.Quit ();
	}
	/// <summary>
	/// Timeline from the call: world teleport animation at 0 s, stat refresh at 1 s, player stopped
	/// and hidden behind the teleport sprite at 4 s, player shown and White_Canv on at 5 s,
	/// teleport object hidden at 6.5 s.
	/// </summary>
	public IEnumerator Tp_Player()
	{
		First_menu_tp.Play("tp_anim_world3", 0, 0.0f);
		yield return new WaitForSeconds(1);
		PlayerStat.CHANGE_ALL_STATUS();
		yield return new WaitForSeconds(3);
		
		char_controll.char_control.speed = 0;
		Player_spr.enabled = false;
		Player_tp_obj.SetActive(true);
		Player_tp.Play("tp_anim_world2", 0, 0.0f);
		yield return new WaitForSeconds(1);
		Player_spr.enabled = true;
		White_Canv.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		Player_tp_obj.SetActive(false);
	}

	//попытаться получить лут
	public void TRY_GET_ITEM()
	{

		//оружие
		if (UnityEngine.Random.Range (1, 100) <= drop_procent * (1+(art_init_scr.ArtInit.art_drop/100f))&& drop_wea != 0&&wea_init_scr.WeaInit.weapon_status[drop_wea]==0) {

			// Reached when the 1 to 99 roll is at or below drop_procent raised by the artifact
			// drop percent, drop_wea is nonzero and its weapon_status entry is 0. Example:
			// drop_procent 10 with art_drop 50 passes on 15 of 99 values.
			GameObject drop_loot = Instantiate (Item_Drop);
			drop_loot.transform.SetParent (obj_container);
			drop_loot.transform.localScale = Item_Drop.transform.localScale;
			
			// The item lands 0.1 to 0.3 above or below the player, with Mathf.Sign of a random
			// value choosing the side.
			Vector3 first_pos = new Vector3 (Player_obj.transform.position.x, Player_obj.transform.position.y - UnityEngine.Random.Range (0.1f, 0.3f) * Mathf.Sign(UnityEngine.Random.Range (-1f, 1f)), Player_obj.transform.position.z);
			drop_loot.transform.position = first_pos;
			
			dropItem = drop_loot.GetComponent<drop_item_scr> (); 
			
			dropItem.first_pos = Player_obj.transform.position;
			dropItem.item_spr.sprite = wea_init_scr.WeaInit.item_spr [drop_wea];
			dropItem.item_name.text = "" + wea_init_scr.WeaInit.weapon_name [drop_wea];
			dropItem.item_number = drop_wea;
			
			dropItem.wea_drop = true;
			dropItem.shard_drop = false;
			dropItem.gold_drop = false;
			dropItem.MOVE_START ();
		}

		//броня
		if (UnityEngine.Random.Range (1, 100) <= drop_procent * (1+(art_init_scr.ArtInit.art_drop/100f))&& drop_arm != 0&&armor_init_scr.ArmInit.status[drop_arm]==0) {

			// Armor rolls independently of the weapon, so one kill can spawn both; drop_arm must
			// be nonzero and its status entry 0.
			GameObject drop_loot = Instantiate (Item_Drop);
			drop_loot.transform.SetParent (obj_container);
			drop_loot.transform.localScale = Item_Drop.transform.localScale;
			
			Vector3 first_pos = new Vector3 (Player_obj.transform.position.x, Player_obj.transform.position.y - UnityEngine.Random.Range (0.1f, 0.3f) * Mathf.Sign(UnityEngine.Random.Range (-1f, 1f)), Player_obj.transform.position.z);
			drop_loot.transform.position = first_pos;
			
			dropItem = drop_loot.GetComponent<drop_item_scr> (); 
			
			dropItem.first_pos = Player_obj.transform.position;
			dropItem.item_spr.sprite = armor_init_scr.ArmInit.item_spr [drop_arm];
			dropItem.item_name.text = "" + armor_init_scr.ArmInit.Names [drop_arm];
			dropItem.item_number = drop_arm;
			
			dropItem.arm_drop = true;
			dropItem.gold_drop = false;
			dropItem.MOVE_START ();
		}

		//аксы с босса
		if (boss_fight) 
		{
			// Boss kills roll four accessory entries in turn, each with its own percent, so
			// boss_drop_acc and boss_drop_procent need at least four entries. An accessory already
			// held three times does not drop.
			for (int i = 0; i < 4; i=i+1) 
			{
				if (UnityEngine.Random.Range (1, 100) <= boss_drop_procent[i] * (1+(art_init_scr.ArtInit.art_drop/100f))&& boss_drop_acc[i] != 0&&acc_init_scr.AccInit.acc_have[boss_drop_acc[i]]<3) {

					GameObject drop_loot = Instantiate (Item_Drop);
					drop_loot.transform.SetParent (obj_container);
					drop_loot.transform.localScale = Item_Drop.transform.localScale;
					
					Vector3 first_pos = new Vector3 (Player_obj.transform.position.x, Player_obj.transform.position.y - UnityEngine.Random.Range (0.1f, 0.3f) * Mathf.Sign(UnityEngine.Random.Range (-1f, 1f)), Player_obj.transform.position.z);
					drop_loot.transform.position = first_pos;
					
					dropItem = drop_loot.GetComponent<drop_item_scr> (); 
					
					dropItem.first_pos = Player_obj.transform.position;
					dropItem.item_spr.sprite = acc_init_scr.AccInit.acc_spr [boss_drop_acc[i]];
					dropItem.item_name.text = "" + acc_init_scr.AccInit.acc_name [boss_drop_acc[i]];
					dropItem.item_number = boss_drop_acc [i];
					
					dropItem.acc_drop = true;
					dropItem.gold_drop = false;
					dropItem.MOVE_START ();
				}
			}
		}
		//обычные аксы
		else
		{
			// Ordinary kills roll one accessory with drop_procent, under the same limit of fewer
			// than three held.
			if (UnityEngine.Random.Range (1, 100) <= drop_procent * (1+(art_init_scr.ArtInit.art_drop/100f))&& drop_acc != 0&&acc_init_scr.AccInit.acc_have[drop_acc]<3) {

				GameObject drop_loot = Instantiate (Item_Drop);
				drop_loot.transform.SetParent (obj_container);
				drop_loot.transform.localScale = Item_Drop.transform.localScale;
				
				Vector3 first_pos = new Vector3 (Player_obj.transform.position.x, Player_obj.transform.position.y - UnityEngine.Random.Range (0.1f, 0.3f) * Mathf.Sign(UnityEngine.Random.Range (-1f, 1f)), Player_obj.transform.position.z);
				drop_loot.transform.position = first_pos;
				
				dropItem = drop_loot.GetComponent<drop_item_scr> (); 
				
				dropItem.first_pos = Player_obj.transform.position;
				dropItem.item_spr.sprite = acc_init_scr.AccInit.acc_spr [drop_acc];
				dropItem.item_name.text = "" + acc_init_scr.AccInit.acc_name [drop_acc];
				dropItem.item_number = drop_acc;
				
				dropItem.acc_drop = true;
				dropItem.gold_drop = false;
				dropItem.MOVE_START ();
			}
		}
	}

	void Awake()//задаем переменные
	{
		// From 10000, walking reaches the 9300 spawn gate in about 190 frames through Update's
		// slower bands.
		timetobattle = 10000;
		timetobattle_line = 5;
		
		//тестура для обнуления
		Stat_level = 1; 
		Max_level = 1;
		Stat_point = 0;
		Stat_Hp = 100;
		Stat_Ap = 35;
		Stat_Dp = 5;
		Stat_Agi = 1;
		Stat_Luc = 1;
		Stat_Energy = 25;		
		Stat_Crit = 10;
		Stat_Double = 10;
		Stat_EXP = 100;
		Stat_Gold = 0;
		Stat_Shard = 0;
		Stat_Honor = 0;
		

		//выключаем таймер
		Canvas_Timer.SetActive(false);
		//подсчет Summ до Equip
		Sum_Stat_Hp = Stat_Hp;
		//fake
		Sum_Stat_Ap = Stat_Ap + 45;
		Sum_Stat_Dp = Stat_Dp;
		Sum_Stat_Agi = Stat_Agi;
		Sum_Stat_Luc = Stat_Luc;

        Player_tp.Play("tp_anim_world", 0, 100f);
        Player_tp_obj.SetActive(false);
        First_menu_tp.Play("tp_anim_world", 0, 100f);

        boss_status = Enumerable.Repeat(true, 100).ToArray();
		chest_open = Enumerable.Repeat(false, 100).ToArray();
		
		//номер количества комплектов снаряжения
		equip_set_number = 0;
		
		// Every accessory slot starts at -1 in all four sets; weapon and armor entries start at 0.
		set_acc_equip = new int[4][];
		for (int i = 0; i < 4; i++) {
			set_acc_equip[i] = new int[6];
			for (int j = 0; j < 6; j++) {
				set_acc_equip[i][j] = -1;
			}
		}
		
		set_wea_equip = new int[4];
		set_arm_equip = new int[4];
		
		// The item and artifact singletons are initialised before CHANGE_ALL_STATUS, which reads
		// their arrays through the active equipment set.
		wea_init_scr.WeaInit.StartScript();
		armor_init_scr.ArmInit.StartScript();
		acc_init_scr.AccInit.StartScript();
		art_init_scr.ArtInit.Start_Script();
		acc_init_scr.AccInit.Update_Info();
		CHANGE_ALL_STATUS();
		Check_Zone = true;

		// Creates five accessory equip buttons numbered 1 to 5 under acc_b_container, keeping the
		// prefab's scale after reparenting.
		for (int i=0; i<5; i=i+1)
		{
			GameObject new_acc = Instantiate (acc_eq_button);
			new_acc.transform.SetParent (acc_b_container);
			new_acc.GetComponent<acc_equip_b> ().acc_b_eq_number = i+1;
			new_acc.transform.localScale = acc_eq_button.transform.localScale;
		}

	}

	private void Update()
	{
		// The countdown runs only while input is held and speed exceeds 0.029; Monstr_spawn and
		// Player_Wait set speed below that, pausing it.
		if (char_controll.char_control.mouseDown && char_controll.char_control.speed>0.029f)
		{
			// The checks are separate ifs, not else-if, so a frame that crosses a band edge can
			// apply two steps: 9901 drops to 9900 and then to 9896 in the same frame.
			if (timetobattle > 9900)
			{
				timetobattle = timetobattle - 1;
			}
			if (timetobattle <= 9900 && timetobattle>9700)
			{
				timetobattle = timetobattle - 4;
			}
			if (timetobattle <= 9700 && timetobattle>8800)
			{
				timetobattle = timetobattle - 10;
			}
			if (timetobattle <= 8800 )
			{
				timetobattle = timetobattle - 90;
			}
			// Encounter rolls begin only at or below 9300 and never during a battle. The threshold
			// is 5 with no accessories and 4 with a 20 percent slowing total.
			if (timetobattle <= 9300 && UnityEngine.Random.Range(timetobattle,1) < timetobattle_line * (1-(acc_init_scr.AccInit.Acc_Summ_Encounter_Slower/100f)) && battle_begin == false)
			{
				Monstr_spawn ();	
			}
		}
		// Escape only opens the quit menu; quitting happens through QUIT_GAME.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			quit_menu.SetActive (true);
		}
		// Uses > while LEVEL_GAIN uses >=, so Cur_EXP exactly equal to Stat_EXP does not level up
		// from here.
		if (Cur_EXP>Stat_EXP)
		{
			LEVEL_GAIN();
		}
    }
	
	public void Monstr_spawn()
	{
		// battle_begin is set first so Update cannot roll another encounter, and speed 0.002 sits
		// under Update's 0.029 threshold, so the countdown stops too.
		battle_begin = true;
		White_Canv.SetActive(false);//новая игра выключение рэд экрана
		music_play.MusicInit.Music_source.clip = music_play.MusicInit.Music_clip[10];
		music_play.MusicInit.Music_source.Play();
		PlayerStat.Source_Sound1.PlayOneShot (PlayerStat.Audio_Clip[14], 0.7f);
		char_controll.char_control.speed = 0.002f;
		Battle_script.Battle_stat.Main_canvas.SetActive(false);
		// The placer is looked up by object name on every spawn.
		MonsterPlacer monsterPlacer = FindByName.Get<MonsterPlacer>("MonsterPlacer");
		monsterPlacer.StartPlacing();
	}

	private IEnumerator Game_Over()
	{
		// The menu opens 1.1 s after the call and its labels are filled 1.1 s later.
		yield return new WaitForSeconds(1.1f);
		Battle_script.Battle_stat.Game_Over_Menu.SetActive(true);
		yield return new WaitForSeconds(1.1f);
		// Stat_level / 2000 is already integer division, so level 4500 earns 2 honor.
		run_honor = Mathf.FloorToInt(Stat_level / 2000);
		run_level_txt.text = "" + Stat_level;
		// The label shows honor before this run's gain is added, with the gain in a coloured
		// rich-text tag.
		run_honor_txt.text = "" + Stat_Honor + " <color=#80FFD5FF>+" + PlayerStat.run_honor + "</color>";
		Stat_Honor = Stat_Honor + run_honor;
		run_exp_txt.text = "" + run_exp;
		run_death_txt.text = "" + run_death;
		run_boss_defeat_txt.text = "" + run_boss_defeat;
		run_total_battle_txt.text = "" + run_total_battle;
		run_gold_gain_txt.text = "" + run_gold_gain;
		run_gold_txt.text = "" + Stat_Gold;
		run_shard_gain_txt.text = "" + run_shard_gain;

		// Run counters are added into the lifetime totals; top damage keeps the larger value and
		// each game over counts as one play.
		All_exp = All_exp + run_exp;
		All_time_played += 1;
		All_death = All_death + run_death;
		All_boss_defeat = All_boss_defeat + run_boss_defeat;
		All_total_battle = All_total_battle + run_total_battle;
		if (All_top_damage < Top_damage) {
			All_top_damage = Top_damage;
		}
		All_gold = All_gold + run_gold_gain;
		All_shard = All_shard + run_shard_gain;
		All_Honor = All_Honor + run_honor;
	}
	public void Game_Over_Start()
	{
		StartCoroutine(Game_Over());
	}

	//юзается после нажатия кнопки продолжения битвы
	public void PLAYER_WAIT()
	{
		StartCoroutine(Player_Wait());
	}

	public IEnumerator Player_Wait () {
		// Holds the character still for 0.6 s, then restores char_speed as last set by
		// CHANGE_ALL_STATUS.
		char_controll.char_control.speed = 0;
		yield return new WaitForSeconds(0.6f);
		char_controll.char_control.speed = char_controll.char_control.char_speed;
	}

}
