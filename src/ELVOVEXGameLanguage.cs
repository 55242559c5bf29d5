/*
 * Holds the game's user-facing texts as public string fields and fills them in one of three
 * languages when constructed. The constructor calls InitLanuage, which maps
 * Application.systemLanguage to a Language value stored on ELVOVEXGameData.Instance. It then
 * switches on that stored value to call the matching setter, which overwrites the fields with that
 * language's text. French and Spanish system languages get their own text; English and every other
 * system language get the English set. A new field needs an assignment in all three setters, or it
 * stays null in any language whose setter lacks it.
 */
using UnityEngine;

public class ELVOVEXGameLanguage
{
	/// <summary>
	/// Identical text in all three setters, so it does not change with the language.
	/// </summary>
	public string game_title;
	
	public string home_needHelp;

	//COMMON
	public string common_popup_ok;
	/// <summary>
	/// Generic popup buttons. The separately worded pair dialog_native_ok and dialog_native_cancel
	/// is distinct from these, and English labels this one Agree rather than OK.
	/// </summary>
	public string common_popup_cancel;

	//SETTING
	public string menu_setting;
	public string setting_soundFx;
	public string setting_soundMusic;
	public string setting_tutorial;
	public string setting_restore;
	/// <summary>
	/// Only Spanish translates this; English and French both set NOTIFICATION.
	/// </summary>
	public string setting_notification;

	//SYNCHRONIZE
	public string synchronise_title;
	/// <summary>
	/// In every language synchronise_agree holds the same text as setting_restore and
	/// synchronise_cancel holds the keep wording, so agreeing reads as restoring the other
	/// progression the message reports.
	/// </summary>
	public string synchronise_message;
	public string synchronise_cancel;
	public string synchronise_agree;

	//DALOG
	public string dialog_store_not_available;

	/// <summary>
	/// Three restore outcomes kept apart: completed, failed, and nothing to restore.
	/// </summary>
	public string dialog_restore_purchase_completed;
	public string dialog_restore_purchase_fail;
	public string dialog_restore_no_item;
	public string dialog_synchronise_data_completed;
	public string dialog_no_internet_connection;

	/// <summary>
	/// Worded differently from the common_popup pair: OK versus Agree in English, Oui versus
	/// Accepter in French.
	/// </summary>
	public string dialog_native_ok;
	public string dialog_native_cancel;

	public string dialog_batch_ok;

	/// <summary>
	/// Two consent questions, one about sharing the score with friends and one about seeing their
	/// progress.
	/// </summary>
	public string facebook_ask_publish;
	public string facebook_ask_friends;

	//Rate
	public string rate_title;
	/// <summary>
	/// Rate prompt made of a title, a message, then a deferral button and an acceptance button.
	/// </summary>
	public string rate_message;
	public string rate_button_maybe_later;
	public string rate_button_sure;
	
	//NOTIFICATION
	public string noti_1_body_1;
	/// <summary>
	/// Within each language the three group 2 bodies share one text and the three group 3 bodies
	/// share another, so choosing among them shows the same message. Group 1 has four distinct
	/// texts except in Spanish, where body 3 repeats body 1.
	/// </summary>
	public string noti_1_body_2;
	public string noti_1_body_3;
	public string noti_1_body_4;
	public string noti_2_body_1;
	public string noti_2_body_2;
	public string noti_2_body_3;
	public string noti_3_body_1;
	public string noti_3_body_2;
	public string noti_3_body_3;
	/// <summary>
	/// A full sentence for the full-lives message, apart from full_life, which holds only the short
	/// state word.
	/// </summary>
	public string noti_full_life;

	//MENU INGAME
	public string confirm_exit;
	/// <summary>
	/// BOOSTER in every language.
	/// </summary>
	public string menu_boost;
	public string menu_pause;
	/// <summary>
	/// English and French both use CONTINUE!; Spanish uses Continuar.
	/// </summary>
	public string continue_button;
	public string map_button;
	public string menu_how_to_play;
	public string menu_store;
	public string store_remove_ads;
	public string refill_life;
	public string buy_now;
	/// <summary>
	/// Video and gift texts, assigned together as a group in each setter.
	/// </summary>
	public string watch_video;
	public string free_gift;
	public string gift;
	public string play_video;
	public string play_video_to_win_this;
	/// <summary>
	/// Result texts: level_complete for a finished level, and give_up, failed and retry for leaving
	/// or losing one.
	/// </summary>
	public string level_complete;
	public string give_up;
	public string target;
	public string level;
	public string failed;
	public string score;
	public string best_score;
	public string retry;
	/// <summary>
	/// Counter labels for moves and time; each setter supplies both.
	/// </summary>
	public string move;
	public string time;
	public string complete;
	public string next;
	/// <summary>
	/// In Spanish this is the same text as complete, so both states show Completo.
	/// </summary>
	public string full_life;
	
	public string reward;
	public string target_collect_all_block;
	public string target_collect_all_ingredients;
	public string target_collect_items;
	public string target_get;
	public string target_get_one_star;
	
	//BOOMER INFO
	public string choose_boost;
	/// <summary>
	/// The amounts 5 and 30 are written into the texts of every language. Changing a booster's
	/// amount therefore means editing the wording in all three setters.
	/// </summary>
	public string boost_5_extra_moves;
	public string boost_place_specail_item;
	public string boost_30_extra_seconds;
	public string boost_destroy_item;
	public string boost_switch_item_not_match;
	public string boost_replace_near_item_color;
	/// <summary>
	/// Longer booster explanations numbered 1 to 3; the counts inside them are literal text as
	/// well.
	/// </summary>
	public string boost_info_description1;
	public string boost_info_description2;
	public string boost_info_description3;

	//dialogs
	public string moregame_not_available;

	
	//congratulation_dialog
	public string congratulation_title;
	/// <summary>
	/// Shown after the last level; in each language the description says more levels are coming.
	/// </summary>
	public string congratulation_description;
	/// <summary>
	/// Ok in English and French, Continuar in Spanish.
	/// </summary>
	public string congratulation_ok;

	//Tips
	public string tips;
	/// <summary>
	/// English and French share the text Tips.
	/// </summary>
	public string tip_letsgo;
    /// <summary>
    /// Fixed at 11 slots, and each setter writes indices 0 to 10. A twelfth entry needs a larger
    /// array here, or its assignment throws IndexOutOfRangeException. The array is created once per
    /// instance and refilled in place by whichever setter runs.
    /// </summary>
    public string[] tip_tutorial_levels = new string[11];


	//Scores list
	public string scorelist_show_friend;
	/// <summary>
	/// Score list texts, followed by the login and logout labels used in settings.
	/// </summary>
	public string scorelist_login_facebook;
	public string scorelist_loading;

	//SETTINGS
	public string setting_login;
	public string setting_logout;
	
	/// <summary>
	/// Building this object overwrites ELVOVEXGameData.Instance.language, so that singleton must
	/// already exist and any language picked before is replaced.
	/// </summary>
	public ELVOVEXGameLanguage()
	{
		// Apart from tip_tutorial_levels, the fields have no initializers and stay null until this
		// call fills them.
		InitLanuage();
	}
	
	/// <summary>
	/// Public and repeatable. Each call re-reads the system language, overwrites
	/// ELVOVEXGameData.Instance.language and refills the fields, replacing any language chosen in
	/// between.
	/// </summary>
	public void InitLanuage()
	{
        // Three system languages map to their own Language value. Any other, for example
        // SystemLanguage.German, falls to default and becomes Language.ENGLISH.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.French:
                ELVOVEXGameData.Instance.language = Language.FRENCH;
                break;
            case SystemLanguage.English:
                ELVOVEXGameData.Instance.language = Language.ENGLISH;
                break;
            case SystemLanguage.Spanish:
                ELVOVEXGameData.Instance.language = Language.SPANISH;
                break;
            default:
                ELVOVEXGameData.Instance.language = Language.ENGLISH;
                break;
        }
		// Switches on the value just stored, which the first switch limits to ENGLISH, FRENCH or
		// SPANISH, so one setter always runs. A new language needs a case in both switches and a
		// setter of its own.
		switch (ELVOVEXGameData.Instance.language) {
		case Language.ENGLISH:
			SetLanguageToEnglish();
			break;
		case Language.FRENCH:
			SetLanguageToFranch();
			break;
		case Language.SPANISH:
			SetLanguageToSpanish();
			break;
		}
	}
	
	private void SetLanguageToEnglish()
	{
        // Each of the three setters assigns the same set of fields. A later call to another setter
        // therefore leaves no text of this language behind.
        game_title = "Frant's Garden";
		
		home_needHelp = "Need help?";
		
		common_popup_ok = "Agree";
		common_popup_cancel = "Cancel";
		
		menu_setting = "settings";
		setting_soundFx = "SOUND-FX";
		setting_soundMusic = "MUSIC";
		setting_tutorial = "TUTORIAL";
		setting_restore = "Restore";
		setting_notification = "NOTIFICATION";

        // SYNCHRONIZE
		synchronise_title = "SYNCHRONIZE DATA";
		synchronise_message = "We have detected another progression do you want to synchronize?";
		synchronise_agree = "Restore";
		synchronise_cancel = "Keep";
		
		dialog_store_not_available = "Store not available!";

		dialog_restore_purchase_completed = "Restoration Finished";
		dialog_restore_purchase_fail = "Restoration failed.";
		dialog_restore_no_item = "No item to restore.";

		dialog_no_internet_connection ="NO INTERNET CONNECTION";
		dialog_synchronise_data_completed = "Synchronisation of data is completed.";


        dialog_native_ok = "OK";
        dialog_native_cancel = "Cancel";

        dialog_batch_ok = "Claim it";
		
		rate_title = "Welcome back!";
		rate_message = "If you liked the game, may you take a moment to rate it?";
		rate_button_maybe_later = "MAYBE LATER";
		rate_button_sure = "SURE !";
		
		// Group 1 is the only notification group with four bodies; groups 2 and 3 have three each.
		noti_1_body_1 = "Finished eating? Go harvest Frant's Garden.";
		noti_1_body_2 = "Time for a break? Relax with Frant's Garden";
		noti_1_body_3 = "Retry Frant's Garden before diner";
		noti_1_body_4 = "Frant's Garden is waiting.";
		
		noti_2_body_1 = "Don't forget Frant's Garden, your hidden garden";
		noti_2_body_2 = "Don't forget Frant's Garden, your hidden garden";
		noti_2_body_3 = "Don't forget Frant's Garden, your hidden garden";
		
		noti_3_body_1 = "Frant needs your help to clean its Garden";
		noti_3_body_2 = "Frant needs your help to clean its Garden";
		noti_3_body_3 = "Frant needs your help to clean its Garden";

		noti_full_life = "Your lives are full";
		
		confirm_exit = "Are you sure that you want to exit Frant's Garden?";

		facebook_ask_publish = "Do you want your score to be shared and compete with your friends?";
		facebook_ask_friends = "Do you want to see your friends progress?";

		menu_boost = "BOOSTER";
		menu_pause = "Pause";
		continue_button = "CONTINUE!";
		map_button = "The Map";
		menu_how_to_play = "how to play!";
		menu_store = "Store!";
		store_remove_ads = "Free Ads!";

		refill_life = "Refill your life";
		buy_now = "BUY NOW !";

		watch_video = "Look a small video";
		free_gift = "win free gift now!!";
		gift = "gift";
		play_video = "Watch now!";
		play_video_to_win_this = "Play a video to win it.";


		level_complete = "Level completed !";
		give_up="GIVE UP ?";
		target = "TARGET";
		level = "Level";
		failed = "Failed";
		score ="scores";
		best_score = "Best score";
		
		retry = "RETRY?";
		move ="MOVES";
		time = "TIME";
		
		complete = "Complete";
		next = "next !";
		
		full_life = "full";
		reward = "REWARD!!!";

		target_collect_all_block = "Collect all bushes";
		target_collect_all_ingredients = "Collect all babies";
		target_collect_items =  "Collect all items";
		target_get = "Get";
		target_get_one_star = "Get one star";
		choose_boost = "Choose a booster";

		boost_5_extra_moves = "Gives you 5 extra moves";
		boost_place_specail_item = "Start with special items";
		boost_30_extra_seconds = "Gives you 30 extra seconds";
		boost_destroy_item = "Destroy item";
		boost_switch_item_not_match = "Switch mismatching items";
		boost_replace_near_item_color = "Change items type";

		boost_info_description1 = "1 Lightning Color can destroy all identicals items";
		boost_info_description2 = "Start with 5 Strikes Boosters in the Garden";
		boost_info_description3 = "Start with 5 Sunglases Boosters in the Garden";

		moregame_not_available = "Come back later...";

		tips = "Tips";
		tip_letsgo = "let's go!";
        // English entries carry no prefix. The French and Spanish setters write the same 11 slots
        // with fr and es in front of the same names.
        tip_tutorial_levels[0] = "Tutorial_Level_1";
        tip_tutorial_levels[1] = "Tutorial_Level_2";
        tip_tutorial_levels[2] = "Tutorial_Level_3";
        tip_tutorial_levels[3] = "Tutorial_Level_4";
        tip_tutorial_levels[4] = "Tutorial_Level_5";
        tip_tutorial_levels[5] = "Tutorial_Level_6";
        tip_tutorial_levels[6] = "Tutorial_Level_7";
        tip_tutorial_levels[7] = "Tutorial_Level_8";
        tip_tutorial_levels[8] = "Tutorial_Level_9";
        tip_tutorial_levels[9] = "Tutorial_Level_10";
        tip_tutorial_levels[10] = "Tutorial_Level_11";

		congratulation_title = "Congratulations";
		congratulation_description = "You finished all levels. More are coming soon...";

		congratulation_ok = "Ok";
		
		scorelist_login_facebook = "Login to Facebook";
		scorelist_show_friend = "See your friends";
		scorelist_loading = "loading";
		setting_login = "Login";
		setting_logout = "Logout";

	}
	
	private void SetLanguageToFranch()
	{
		
		// French texts. game_title stays identical to the English setter, and several labels, such
		// as menu_boost, menu_pause and continue_button, match the English ones too.
		game_title = "Frant's Garden";
		
		home_needHelp = "Besoin d'aide?";
		
		common_popup_ok = "Accepter";
		common_popup_cancel = "Annuler";


		menu_setting = "RÉGLAGES";
		setting_soundFx = "SONS";
		setting_soundMusic = "Musique";
		setting_tutorial = "TUTORIEL";
		setting_restore = "Restaurer";
		setting_notification = "NOTIFICATION";


		synchronise_title = "SYNCHRONISATION";
		synchronise_message = "Nous avons détecté une progression plus avancée, voulez-vous faire une synchronisation?";
		synchronise_agree = "Restaurer";
		synchronise_cancel = "Garder";
		
		dialog_store_not_available = "Magasin non disponible!";

		dialog_restore_purchase_completed = "La restauration de votre achat a réussi";
		dialog_restore_purchase_fail = "La restauration a échouée.";
		dialog_restore_no_item = "Aucun élément à restaurer.";

		dialog_no_internet_connection ="Connection Indisponible";
		dialog_synchronise_data_completed = "Synchronisation terminée.";
		

        dialog_native_ok = "Oui";
        dialog_native_cancel = "Annuler";

		dialog_batch_ok = "Réclamer";

		rate_title = "Bienvenue!";
		rate_message = "Si le jeu vous plait, prenez un moment pour laisser une note.";
		rate_button_maybe_later = "Plus Tard";
		rate_button_sure = "Oui !";
		
		noti_1_body_1 = "Un petit tour au jardin après manger?";
		noti_1_body_2 = "Une petite pause au jardin avec Frant";
		noti_1_body_3 = "Réessayer Frant's Garden avant le diner?";
		noti_1_body_4 = "Frant's Garden vous attends...";
		
		noti_2_body_1 = "Frant a besoin d'aide au jardin.";
		noti_2_body_2 = "Frant a besoin d'aide au jardin.";
		noti_2_body_3 = "Frant a besoin d'aide au jardin.";
		
		noti_3_body_1 = "Frant est tout seul pour ramasser les légumes.";
		noti_3_body_2 = "Frant est tout seul pour ramasser les légumes.";
		noti_3_body_3 = "Frant est tout seul pour ramasser les légumes.";

		noti_full_life = "Vos vies sont pleines!";
		
		confirm_exit = "Voulez-vous quitter le jeu Frant's Garden?";

		facebook_ask_publish = "Voulez-vous que votre score soit publié et rivaliser avec vos amis?";
		facebook_ask_friends = "Voulez-vous voir la progression de vos amis?";

		menu_boost = "BOOSTER";
		menu_pause = "Pause";
		continue_button = "CONTINUE!";
		map_button = "Carte";
		menu_how_to_play = "Tutoriel";
		menu_store = "Magasin";
		store_remove_ads = "Publicité";

		refill_life = "Recharger";
		buy_now = "ACHETER";

		watch_video = "Regarder une vidéo";
		free_gift = "Cadeau gratuit!!";
		gift = "Cadeau";
		play_video = "Regarder";
		play_video_to_win_this = "Gagner contre 1 vidéo";

		level_complete = "Niveau terminé !";
		give_up="Abandon ?";
		target = "Objectif";
		level = "Niveau";
		failed = "Perdu";
		score ="Scores";
		best_score = "Meilleur Score";
		
		retry = "Réessayer";
		move ="Coups";
		time = "Temps";
		
		complete = "Gagné";
		next = "Suivant";
		
		full_life = "Rempli";
		reward = "Gains";
		
		target_collect_all_block = "Collecter les buissons";
		target_collect_all_ingredients = "Collecter les bébés";
		target_collect_items =  "Collecter les objets";
		target_get = "Collecter";
		target_get_one_star = "Obtenir une étoile";

		
		choose_boost = "Choisir un booster";

		boost_5_extra_moves = "5 coups bonus";
		boost_place_specail_item = "Utiliser des boosters";
		boost_30_extra_seconds = "30 secondes bonus";
		boost_destroy_item = "Détruire un objet";
		boost_switch_item_not_match = "Forcer un déplacement";
		boost_replace_near_item_color = "Remplacer des objets";

		boost_info_description1 = "L'éclair de couleur détruit les légumes identiques";
		boost_info_description2 = "Commencer avec 5 Strikes";
		boost_info_description3 = "Commencer avec 5 Boosters";
		
		moregame_not_available = "Revenez plus tard...";
		

		
		tips = "Tips";
		tip_letsgo = "Ok";
        // Same slots and names as the English setter with fr in front, for example
        // frTutorial_Level_1 at index 0.
        tip_tutorial_levels[0] = "frTutorial_Level_1";
        tip_tutorial_levels[1] = "frTutorial_Level_2";
        tip_tutorial_levels[2] = "frTutorial_Level_3";
        tip_tutorial_levels[3] = "frTutorial_Level_4";
        tip_tutorial_levels[4] = "frTutorial_Level_5";
        tip_tutorial_levels[5] = "frTutorial_Level_6";
        tip_tutorial_levels[6] = "frTutorial_Level_7";
        tip_tutorial_levels[7] = "frTutorial_Level_8";
        tip_tutorial_levels[8] = "frTutorial_Level_9";
        tip_tutorial_levels[9] = "frTutorial_Level_10";
        tip_tutorial_levels[10] = "frTutorial_Level_11";


		congratulation_title = "Félicitations";
		congratulation_description = "Vous avez fini tous les niveaux. D'autres arrivent bientôt.";
		
		congratulation_ok = "Ok";
		
		scorelist_login_facebook = "Connection Facebook";
		scorelist_show_friend = "Voir vos amis";
		scorelist_loading = "chargement";
		setting_login = "Connection";
		setting_logout = "Déconnection";

	}
	
	private void SetLanguageToSpanish()
	{
		// Spanish texts. Here common_popup_ok and common_popup_cancel are a plain yes and no
		// instead of agree and cancel wording.
		game_title = "Frant's Garden";
		
		home_needHelp = "¿Necesitas ayuda?";
		
		common_popup_ok = "Sí";
		common_popup_cancel = "No";
		
		menu_setting = "Ajustes";
		setting_soundFx = "Sonidos";
		setting_soundMusic = "Música";
		setting_tutorial = "Tutorial";
		setting_restore = "Restaurar";
		setting_notification = "Notificaciones";
		
		synchronise_title = "Sincronización";
		synchronise_message = "Hemos detectado otro progresión. ¿Quieres sincronizar?";
		synchronise_agree = "Restaurar";
		synchronise_cancel = "Guardar";

		dialog_store_not_available = "La tienda no está disponible.";
		
		dialog_restore_purchase_completed = "Restauración terminada";
		dialog_restore_purchase_fail = "Restauración falló";
		dialog_restore_no_item = "No hay ningún elemento para restaurar.";
		
		dialog_no_internet_connection ="Internet no está disponible";
		dialog_synchronise_data_completed = "La sincronización de los datos se completa";
		
        dialog_native_ok = "De acuerdo";
        dialog_native_cancel = "Cancelar";

		dialog_batch_ok = "Reclamarlo";
		
		rate_title = "¡Dar una buena acogida!";
		rate_message = "Si te gustó el juego, puede que tome un momento para valorarlo?";
		rate_button_maybe_later = "Luego";
		rate_button_sure = "Si";
		
		noti_1_body_1 = "¿Terminó de comer? Ir en le jardín de Frant.";
		noti_1_body_2 = "¿Tiempo de un descanso? Relajarse en el jardín de Frant";
		noti_1_body_3 = "¿Terminó de comer? Ir en le jardín de Frant.";
		noti_1_body_4 = "Relajarse en el jardín de Frant";
		
		noti_2_body_1 = "No se olvide Frant's Garden, su jardín escondido";
		noti_2_body_2 = "No se olvide Frant's Garden, su jardín escondido";
		noti_2_body_3 = "No se olvide Frant's Garden, su jardín escondido";
		
		noti_3_body_1 = "Frant necesita su ayuda para limpiar su jardín";
		noti_3_body_2 = "Frant necesita su ayuda para limpiar su jardín";
		noti_3_body_3 = "Frant necesita su ayuda para limpiar su jardín";
		
		noti_full_life = "Sus vidas están llenas";
		
		confirm_exit = "¿Seguro que desea salir del jardín?";
		
		facebook_ask_publish = "¿Quieres compartir sus puntos y competir con tus amigos?";
		facebook_ask_friends = "¿Quieres ver a tus amigos progreso?";

		menu_boost = "BOOSTER";
		menu_pause = "Pausa";
		continue_button = "Continuar";
		map_button = "El mapa";
		menu_how_to_play = "¡Cómo jugar!";
		menu_store = "Tienda";
		store_remove_ads = "Sin Aviso";
		
		refill_life = "Recargar";
		buy_now = "Compra";
		
		watch_video = "Busque un vídeo";
		free_gift = "Ganar un regalo";
		gift = "Regalo";
		play_video = "Ver ahora";
		play_video_to_win_this = "Ver un video y ganarlo.";
		
		level_complete = "Nivel completado";
		give_up="Rendirse";
		target = "Objetivo";
		level = "Nivel";
		failed = "Fracasado";
		score ="Puntos";
		best_score = "Mejor Resultado";
		
		retry = "Rever";
		// The moves label here is an abbreviation with a trailing period.
		move ="Move.";
		time = "Tiempo";
		
		complete = "Completo";
		next = "Siguiente";
		
		full_life = "Completo";
		reward = "Recompensa";
		
		target_collect_all_block = "Recoge las arbustos";
		target_collect_all_ingredients = "Recoge los bebés";
		target_collect_items =  "Recoge los objetos";
		target_get = "Obtener";
		target_get_one_star = "Obtener 1 estrella";

        choose_boost = "elegir";
		boost_5_extra_moves = "Te dio 5 movimientos";
		boost_place_specail_item = "Jugar con boosters";
		boost_30_extra_seconds = "Te dio 30 segundos";
		boost_destroy_item = "Destruye elementos";
		boost_switch_item_not_match = "Desplazamiento Libre";
		boost_replace_near_item_color = "Intercambiar elementos";
		
		boost_info_description1 = "Un rayo de color puede destruir todos los elementos identiques";
		boost_info_description2 = "Comience con 5 Boosters en el jardín";
		boost_info_description3 = "Comience con 5 Grafas De Sol en el jardín";
		
		moregame_not_available = "Volver más tarde.";
		tips = "Puntas";
		tip_letsgo = "¡Vamonos!";

        // Same slots again with es in front, so index 10 holds esTutorial_Level_11.
        tip_tutorial_levels[0] = "esTutorial_Level_1";
        tip_tutorial_levels[1] = "esTutorial_Level_2";
        tip_tutorial_levels[2] = "esTutorial_Level_3";
        tip_tutorial_levels[3] = "esTutorial_Level_4";
        tip_tutorial_levels[4] = "esTutorial_Level_5";
        tip_tutorial_levels[5] = "esTutorial_Level_6";
        tip_tutorial_levels[6] = "esTutorial_Level_7";
        tip_tutorial_levels[7] = "esTutorial_Level_8";
        tip_tutorial_levels[8] = "esTutorial_Level_9";
        tip_tutorial_levels[9] = "esTutorial_Level_10";
        tip_tutorial_levels[10] = "esTutorial_Level_11";

		
		congratulation_title = "Felicitaciones";
		congratulation_description = "Que haya terminado todos los niveles. Más están viniendo pronto.";
		
		congratulation_ok = "Continuar";
		
		scorelist_login_facebook = "Conectar Facebook";
		scorelist_show_friend = "Ver a tus amigos";
		scorelist_loading = "Cargando";
		setting_login = "Conectar";
		setting_logout = "Cerrar sesion";

	}
	
	
	
}
