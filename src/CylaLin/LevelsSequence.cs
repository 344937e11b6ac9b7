/*
 * Supplies the ordered level lists that the levels store turns into pages of icons. Each getter
 * builds a new array of new LevelSummary objects on every call, so a caller can change what it
 * gets without affecting later calls. The hardcore list is drawn from the easy list by id prefix
 * and then renamed, so it depends on both the content and the order of the easy list. Array
 * position is what the store uses for an item's number, index and page slot, so the order of
 * entries is part of the data.
 */
using UnityEngine;
using CylaLin;

namespace CylaLin{
/// <summary>
/// Only static members are declared, so callers use the type directly and no instance of this
/// component has to exist in the scene.
/// </summary>
public class LevelsSequence : MonoBehaviour {

    /// <summary>
    /// The store gives entry i the number i + 1 and the index i, and in Chicken mode it unlocks
    /// index 0 at once. Inserting or moving an entry renumbers every entry after it and can shift
    /// it to another page. With 8 slots per page, entry k lands on page k / 8: index 54,
    /// hlvl_smashy_wall, is slot 6 of page 6, the seventh page.
    /// </summary>
    public static LevelSummary[] GetEasyLevelsSequence(){

		// In every entry the first and fourth strings are the same id. The third is display text
		// with \n where the title wraps onto two lines, and the fifth is the one-line form. The
		// second number never falls along the list: 0 for the first entry, then runs of 50, 80,
		// 100, 120, 140, 160, 180 and 200. Ids that start with "hlvl_" are also picked up by
		// GetHardcoreLevelsSequence, so adding or removing that prefix moves an entry into or out
		// of the hardcore list.
		LevelSummary[] levels = new LevelSummary[]{
			new LevelSummary("plvl_straign_outta_cooptown", 0, "STRAIGHT OUTTA\nCOOPTOWN", "plvl_straign_outta_cooptown", "STRAIGHT OUTTA COOPTOWN"),
			new LevelSummary("plvl_long_line", 50, "LONG LINE", "plvl_long_line", "LONG LINE"),
			new LevelSummary("plvl_meet_the_box", 50, "MEET THE BOX", "plvl_meet_the_box", "MEET THE BOX"),
			new LevelSummary("plvl_fall_of_cock", 50, "FALL OF COCK", "plvl_fall_of_cock", "FALL OF COCK"),
			new LevelSummary("plvl_calm_your_flip", 50, "CALM YOUR FLIP", "plvl_calm_your_flip", "CALM YOUR FLIP"),
			new LevelSummary("plvl_the_art_of_waiting", 50, "THE ART\nOF WAITING", "plvl_the_art_of_waiting", "THE ART OF WAITING"),
			new LevelSummary("plvl_meet_the_box_double_trouble", 50, "MEET THE BOX\nDOUBLE TROUBLE", "plvl_meet_the_box_double_trouble", "MEET THE BOX DOUBLE TROUBLE"),
			new LevelSummary("plvl_longboard", 50, "LONGBOARD", "plvl_longboard", "LONGBOARD"),
			new LevelSummary("plvl_cozy_place", 80, "COZY PLACE", "plvl_cozy_place", "COZY PLACE"),
			new LevelSummary("plvl_not_too_high", 80, "NOT TOO HIGH", "plvl_not_too_high", "NOT TOO HIGH"),
			new LevelSummary("plvl_dizzy_landing", 80, "DIZZY LANDING", "plvl_dizzy_landing", "DIZZY LANDING"),
			new LevelSummary("plvl_meet_the_box_revenge", 80, "BOX'S REVENGE", "plvl_meet_the_box_revenge", "BOX'S REVENGE"),
			new LevelSummary("plvl_up_to_hill", 80, "UP TO HILL", "plvl_up_to_hill", "UP TO HILL"),
			new LevelSummary("plvl_up_up_and_away", 80, "UP UP AND AWAY", "plvl_up_up_and_away", "UP UP AND AWAY"),
			new LevelSummary("plvl_gap_is_all_you_need", 80, "GAP IS ALL\nYOU NEED", "plvl_gap_is_all_you_need", "GAP IS ALL YOU NEED"),
			new LevelSummary("plvl_lil_hills", 100, "LIL HILLS", "plvl_lil_hills", "LIL HILLS"),
			new LevelSummary("plvl_sharpy_danger", 100, "SHARPY DANGER", "plvl_sharpy_danger", "SHARPY DANGER"),
			new LevelSummary("plvl_box_has_been_planted", 100, "BOX HAS\nBEEN PLANTED", "plvl_box_has_been_planted", "BOX HAS BEEN PLANTED"),
			new LevelSummary("plvl_histogram", 100, "HISTOGRAM", "plvl_histogram", "HISTOGRAM"),
			new LevelSummary("plvl_saw_you_next_time", 100, "SAW YOU\nNEXT TIME", "plvl_saw_you_next_time", "SAW YOU NEXT TIME"),
			new LevelSummary("plvl_meet_trampoline", 100, "MEET\nTRAMPOLINE", "plvl_meet_trampoline", "MEET TRAMPOLINE"),
			new LevelSummary("pvlv_pretty_simple", 100, "PRETTY SIMPLE", "pvlv_pretty_simple", "PRETTY SIMPLE"),
			new LevelSummary("plvl_chillout", 100, "CHILLOUT", "plvl_chillout", "CHILLOUT"),
			new LevelSummary("plvl_air_control", 100, "AIR CONTROL", "plvl_air_control", "AIR CONTROL"),
			new LevelSummary("plvl_dodge_the_saw", 100, "DODGE THE SAW", "plvl_dodge_the_saw", "DODGE THE SAW"),
			new LevelSummary("plvl_one_long_jump", 100, "ONE LONG JUMP", "plvl_one_long_jump", "ONE LONG JUMP"),
			new LevelSummary("plvl_dont_slice_chickens", 100, "DON'T SLICE\nCHICKENS", "plvl_dont_slice_chickens", "DON'T SLICE CHICKENS"),
			new LevelSummary("plvl_over_the_wall", 100, "OVER THE WALL", "plvl_over_the_wall", "OVER THE WALL"),
			new LevelSummary("plvl_downstairs", 120, "DOWNSTAIRS", "plvl_downstairs", "DOWNSTAIRS"),
			new LevelSummary("plvl_explosive_yard", 120, "EXPLOSIVE YARD", "plvl_explosive_yard", "EXPLOSIVE YARD"),
			new LevelSummary("plvl_from_the_abyss", 120, "FROM THE ABYSS", "plvl_from_the_abyss", "FROM THE ABYSS"),
			new LevelSummary("plvl_hills_revenge", 120, "HILL'S REVENGE", "plvl_hills_revenge", "HILL'S REVENGE"),
			new LevelSummary("plvl_bomb_has_been_planted", 120, "BOMB HAS\nBEEN PLANTED", "plvl_bomb_has_been_planted", "BOMB HAS BEEN PLANTED"),
			new LevelSummary("plvl_abyss", 140, "ABYSS", "plvl_abyss", "ABYSS"),
			new LevelSummary("plvl_jump_by_jump", 140, "JUMP BY JUMP", "plvl_jump_by_jump", "JUMP BY JUMP"),
			new LevelSummary("plvl_hiking", 140, "HIKING", "plvl_hiking", "HIKING"),
			new LevelSummary("plv_jump_to_survive", 140, "JUMP\nTO SURVIVE", "plv_jump_to_survive", "JUMP TO SURVIVE"),
			new LevelSummary("plv_kfc", 140, "KFC", "plv_kfc", "KFC"),
			new LevelSummary("plvl_learning_curve", 140, "LEARNING CURVE", "plvl_learning_curve", "LEARNING CURVE"),
			new LevelSummary("plvl_mined_bridge", 140, "MINED BRIDGE", "plvl_mined_bridge", "MINED BRIDGE"),
			new LevelSummary("plvl_mountain_trail", 140, "MOUNTAIN TRAIL", "plvl_mountain_trail", "MOUNTAIN TRAIL"),
			new LevelSummary("plvl_jump_and_fun", 140, "JUMP AND FUN", "plvl_jump_and_fun", "JUMP AND FUN"),
			new LevelSummary("plvl_choose_your_way", 140, "CHOOSE YOUR\nWAY", "plvl_choose_your_way", "CHOOSE YOUR WAY"),
			new LevelSummary("plvl_far_far_away", 140, "FAR FAR AWAY", "plvl_far_far_away", "FAR FAR AWAY"),
			new LevelSummary("plvl_watch_your_way", 160, "WATCH YOUR\nHEAD", "plvl_watch_your_way", "WATCH YOUR HEAD"),
			new LevelSummary("plvl_double_wall", 160, "DOUBLE WALL", "plvl_double_wall", "DOUBLE WALL"),
			new LevelSummary("plvl_forgotten_mines", 160, "FORGOTTEN\nMINES", "plvl_forgotten_mines", "FORGOTTEN MINES"),
			new LevelSummary("plvl_jump_get_some", 160, "JUMP GET SOME", "plvl_jump_get_some", "JUMP GET SOME"),
			new LevelSummary("plvl_climb_up", 160, "CLIMB UP", "plvl_climb_up", "CLIMB UP"),
			new LevelSummary("plvl_unstable_way", 160, "UNSTABLE WAY", "plvl_unstable_way", "UNSTABLE WAY"),
			new LevelSummary("plvl_two_ways_to_glory", 160, "TWO WAYS\nTO GLORY", "plvl_two_ways_to_glory", "TWO WAYS TO GLORY"),
			new LevelSummary("plvl_boxy_boxes", 160, "BOXY BOXES", "plvl_boxy_boxes", "BOXY BOXES"),
			new LevelSummary("plvl_breachy_door", 180, "BREACHY DOOR", "plvl_breachy_door", "BREACHY DOOR"),
			new LevelSummary("plvl_bounce_up", 180, "BOUNCE UP", "plvl_bounce_up", "BOUNCE UP"),
			new LevelSummary("hlvl_smashy_wall", 180, "SMASHY WALL", "hlvl_smashy_wall", "SMASHY WALL"),		
			new LevelSummary("plvl_between_blades", 180, "BETWEEN BLADES", "plvl_between_blades", "BETWEEN BLADES"),
			new LevelSummary("plvl_hardy_plank", 180, "HARDY PLANK", "plvl_hardy_plank", "HARDY PLANK"),
			new LevelSummary("plvl_newtons_wall", 180, "NEWTON'S WALL", "plvl_newtons_wall", "NEWTON'S WALL"),
			new LevelSummary("plvl_circular_massacre", 180, "CIRCULAR\nMASSACRE", "plvl_circular_massacre", "CIRCULAR MASSACRE"),
			new LevelSummary("plvl_high_jump", 200, "HIGH JUMP", "plvl_high_jump", "HIGH JUMP"),
			new LevelSummary("plvl_the_journey", 200, "THE JOURNEY", "plvl_the_journey", "THE JOURNEY"),
			new LevelSummary("hlvl_tomb_raider", 200, "TOMB RAIDER", "hlvl_tomb_raider", "TOMB RAIDER"),
			new LevelSummary("plvl_shredder", 200, "SHREDDER", "plvl_shredder", "SHREDDER"),
			new LevelSummary("hlvl_bomb_sweet_bomb", 200, "BOMB\nSWEET BOMB", "hlvl_bomb_sweet_bomb", "BOMB SWEET BOMB"),
			new LevelSummary("plvl_try_smash_repeat", 200, "TRY, SMASH,\nREPEAT", "plvl_try_smash_repeat", "TRY, SMASH, REPEAT"),
			new LevelSummary("plvl_watch_each_step", 200, "WATCH EACH\nSTEP", "plvl_watch_each_step", "WATCH EACH STEP"),
			new LevelSummary("hlvl_obstacle_course", 200, "OBSTACLE\nCOURSE", "hlvl_obstacle_course", "OBSTACLE COURSE"),
			new LevelSummary("hlvl_flip_du_soleil", 200, "FLIP\nDU SOLEIL", "hlvl_flip_du_soleil", "FLIP DU SOLEIL"),
			new LevelSummary("plvl_triple_wall", 200, "TRIPLE WALL", "plvl_triple_wall", "TRIPPLE WALL"),
			new LevelSummary("hlvl_the_сircular_issue", 200, "THE CIRCULAR\nISSUE", "hlvl_the_сircular_issue", "THE CIRCULAR ISSUE"),	
			new LevelSummary("plvl_whole_chickens_life", 200, "WHOLE\nCHICKEN'S LIFE", "plvl_whole_chickens_life", "WHOLE CHICKEN'S LIFE"),
			new LevelSummary("plvl_workout", 200, "WORKOUT", "plvl_workout", "WORKOUT"),
			new LevelSummary("hlvl_hard_landing", 200, "HARD LANDING", "hlvl_hard_landing", "HARD LANDING"),
			new LevelSummary("plvl_yamakasi", 200, "YAMAKASI", "plvl_yamakasi", "YAMAKASI"),
			new LevelSummary("hlvl_momentum", 200, "MOMENTUM", "hlvl_momentum", "MOMENTUM"),
			new LevelSummary("plvl_boardtrick", 200, "BOARDTRICK", "plvl_boardtrick", "BOARDTRICK"),
			new LevelSummary("plvl_cuboid", 200, "CUBOID", "plvl_cuboid", "CUBOID"),
			new LevelSummary("plvl_explosive_cock", 200, "EXPLOSIVE\nCOCK", "plvl_explosive_cock", "EXPLOSIVE COCK"),
			new LevelSummary("plvl_hardswing", 200, "HARDSWING", "plvl_hardswing", "HARDSWING"),
			new LevelSummary("plvl_hidden_bomb", 200, "HIDDEN\nBOMB", "plvl_hidden_bomb", "HIDDEN BOMB"),
			new LevelSummary("plvl_keep_it_low", 200, "KEEP IT\nLOW", "plvl_keep_it_low", "KEEP IT LOW"),
			new LevelSummary("plvl_multiswings", 200, "MULTISWINGS", "plvl_multiswings", "MULTISWINGS"),
			new LevelSummary("plvl_safy_bridge", 200, "SAFY BRIDGE", "plvl_safy_bridge", "SAFY BRIDGE"),
			new LevelSummary("plvl_under_construction", 200, "UNDER\nCONSTRUCTION", "plvl_under_construction", "UNDER CONSTRUCTION"),
			new LevelSummary("plvl_unsliced", 200, "UNSLICED", "plvl_unsliced", "UNSLICED"),
			new LevelSummary("plvl_indiana_cocks", 200, "INDIANA\nCOCKS", "plvl_indiana_cocks", "INDIANA COCKS"),
			new LevelSummary("plvl_sharpy_hole", 200, "SHARPY\nHOLE", "plvl_sharpy_hole", "SHARPY HOLE")
		};

		// 87 entries; at 8 per page the store builds 11 pages, the last one holding 7.
		return levels;

	}//end GetEasyLevelsSequence

	/// <summary>
	/// Same argument layout as the easy list. After the first entry at 0, the second number rises
	/// by 10 per entry from 50 to 110. The 8 entries fill exactly one 8-slot page, so the page
	/// viewer holds a single page and hides both of its arrows. In Arcade mode the store unlocks
	/// index 0, elvl_the_long_walk, at once.
	/// </summary>
	public static LevelSummary[] GetEndlessLevelsSequence(){
				
		LevelSummary[] levels = new LevelSummary[]{
			new LevelSummary("elvl_the_long_walk", 0, "THE LONG WALK", "elvl_the_long_walk", "THE LONG WALK"),
			new LevelSummary("elvl_unexpectable_journey", 50, "UNEXPECTABLE\nJOURNEY", "elvl_unexpectable_journey", "UNEXPECTABLE JOURNEY"),
			new LevelSummary("elvl_jump_around", 60, "JUMP AROUND", "elvl_jump_around", "JUMP AROUND"),
			new LevelSummary("elvl_groovy_trip", 70, "GROOVY TRIP", "elvl_groovy_trip", "GROOVY TRIP"),		
			new LevelSummary("elvl_watch_your_flip", 80, "WATCH YOUR\nFLIP", "elvl_watch_your_flip", "WATCH YOUR FLIP"),
			new LevelSummary("elvl_if_you_brave_enought", 90, "IF YOU BRAVE\nENOUGHT", "elvl_if_you_brave_enought", "IF YOU BRAVE ENOUGHT"),
			new LevelSummary("elvl_clean_your_way", 100, "CLEAN YOUR\nWAY", "elvl_clean_your_way", "CLEAN YOUR WAY"),
			new LevelSummary("elvl_true_chickens_path", 110, "TRUE CHICKEN'S\nPATH", "elvl_true_chickens_path", "TRUE CHICKEN'S PATH")
		};

		// A new array is returned on each call, and no list is cached between calls.
		return levels;

	}//end GetEndlessLevelsSequence

	/// <summary>
	/// The "hlvl_" entries of the easy list, in their order: 8 entries, one page of 8. Scenes,
	/// titles and prices stay; each is saved under "hardcore_" + its file name, apart from the
	/// adventure's own save.
	/// </summary>
	public static LevelSummary[] GetHardcoreLevelsSequence(){
		// FindAll keeps the easy list's order, so hlvl_smashy_wall, easy index 54, becomes
		// hardcore index 0. That is the item the store makes available for purchase when it is
		// still locked. Ids that begin "plvl_", "pvlv_" or "plv_" do not match the "hlvl_" prefix.
		LevelSummary[] levels = System.Array.FindAll( GetEasyLevelsSequence(), _level => _level.filename.StartsWith( "hlvl_" ) );
		// These objects were created by the GetEasyLevelsSequence call just above, so renaming
		// them changes only this returned array. A store that shows the easy list still gets the
		// plain names. Example: "hlvl_momentum" becomes "hardcore_hlvl_momentum". A second call
		// starts from fresh objects, so the prefix is never added twice.
		foreach( LevelSummary _level in levels )
			_level.filename = "hardcore_" + _level.filename;
		return levels;
	}//end GetHardcoreLevelsSequence
	
	
}//end LevelsSequence

}//end CylaLin
