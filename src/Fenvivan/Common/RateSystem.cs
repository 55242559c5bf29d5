/*
 * Decides when to ask the player for a store rating and drives the rating dialog. Progress lives
 * in PlayerPrefs: a call count until the first prompt, then whether the player accepted and the
 * day of the last prompt or acceptance. LogRate shows the dialog itself, while isRateShow applies
 * the same rules but only returns whether to show it. The SURE and MayBeLater buttons finish
 * through Choice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Fenvivan.Common
{

    public class RateSystem : MonoBehaviour
    {
        [SerializeField]
        private RectTransform dialog_rate;

        private bool is_show_first_rate;

        private bool is_rate_ready;
        private string title = "Rate";
        private string message = "Do you want to rate our game?";
        private string decide = "SURE";
        private string cancel = "LATER";
        private int un_rate_time_count = 0;
        private double date_rated = 0;


        private string android_app_rate_link = "https://play.google.com/store/apps/details?id=com.fenvivan.matchfruit&hl=en";
        public static bool IsDialogRateShowing { get; set; }

        /// <summary>
        /// Each call reloads the saved state. The fifth call before any prompt opens the first one:
        /// a stored count of 4 becomes 5 and the dialog opens.
        /// </summary>
        public void  LogRate()
        {
            LoadRateData();
            if (!is_show_first_rate)
            {
                 un_rate_time_count++;
                if(un_rate_time_count >= 5)
                {
                    is_show_first_rate = true;
                    SaveFirstRate();
                    ShowRate();
                }
                SaveUnRateLogCount();
            }
            else
            {
                double current_date =DateTime.Today.ToOADate();
                // After the first prompt, a player who has not accepted is asked again 7 or more
                // days after the last prompt, and one who accepted after 20. Days come from
                // DateTime.Today, so the time of day is ignored.
                if (!is_rate_ready)
                {
                    if ( current_date - date_rated >= 7)
                    {
                         ShowRate();
                    }
                }
                else
                {
                    if(current_date - date_rated >= 20)
                    {
                         ShowRate();
                    }
                }
            }
        }


        /// <summary>
        /// Returns true under the same rules as LogRate and saves today's date when it does, so the
        /// next interval starts now. It does not open the dialog or set IsDialogRateShowing.
        /// </summary>
        public bool isRateShow()
        {
            bool result = false;
            LoadRateData();
            if (!is_show_first_rate)
            {
                un_rate_time_count++;
                if (un_rate_time_count >= 5)
                {
                    is_show_first_rate = true;
                    SaveFirstRate();
                    result = true;
                }
                SaveUnRateLogCount();
            }
            else
            {
                double current_date = DateTime.Today.ToOADate();
                if (!is_rate_ready)
                {
                    if (current_date - date_rated >= 7)
                    {
                       result = true;
                    }
                }
                else
                {
                    if (current_date - date_rated >= 20)
                    {
                        result = true;
                    }
                }
            }

            if (result)
            {
                SaveDateRate();
            }
            return result;
        }
        public void SURE(RectTransform button)
        {
            button.AnimationBobblePlay(() =>
            {
                Choice(true);
                dialog_rate.GetComponent<AnimationManager>().CloseMenu();
            });
        }
        public void MayBeLater(RectTransform button)
        {
            button.AnimationBobblePlay(() =>
            {
                CancelRate();
            });
        }
        public void CancelRate()
        {
            Choice(false);
            dialog_rate.GetComponent<AnimationManager>().CloseMenu();
        }


       
        /// <summary>
        /// Saving the date here restarts the interval on each prompt, so declining means waiting
        /// another 7 days.
        /// </summary>
        private void  ShowRate()
        {
            SaveDateRate();
            ELVOVEXGameLanguage lang = ELVOVEXGameData.Instance.gameLanguage;
            title = lang.rate_title;
            message = lang.rate_message;
            decide = lang.rate_button_sure;
            cancel = lang.rate_button_maybe_later;
            dialog_rate.gameObject.SetActive(true);
            IsDialogRateShowing = true;
        }
        /// <summary>
        /// Only accepting stores a change of state; declining just clears the showing flag and
        /// relies on the date saved in ShowRate.
        /// </summary>
        private void Choice(bool result)
        {
            if (result)
            {
                is_rate_ready = true;
                SaveRateComplete();
                SaveDateRate();
                Application.OpenURL(android_app_rate_link);
            }
          

           IsDialogRateShowing = false;
        }


        private void SaveUnRateLogCount()
        {
            PlayerPrefs.SetInt("ELVOVEX_Rate_Log_Count", un_rate_time_count);
        }
        private void SaveRateComplete()
        {
            PlayerPrefs.SetInt("ELVOVEX_Rate_Ready",is_rate_ready?1:0);
        }
        /// <summary>
        /// The date is stored as the OLE Automation day number of DateTime.Today and read back in
        /// LoadRateData with long.Parse.
        /// </summary>
        private void SaveDateRate()
        {
            date_rated = DateTime.Today.ToOADate();
            PlayerPrefs.SetString("ELVOVEX_Date_Rated", date_rated.ToString());
        }

        private void SaveFirstRate()
        {
            PlayerPrefs.SetInt("ELVOVEX_First_Rate", is_show_first_rate?1:0);
        }
        /// <summary>
        /// A missing first-rate flag reads as 0, so the call count is loaded instead. Once the flag
        /// is set, a missing date falls back to today.
        /// </summary>
        private void LoadRateData()
        {
                is_show_first_rate = PlayerPrefs.GetInt("ELVOVEX_First_Rate") == 1;
                if (is_show_first_rate)
                {
                    is_rate_ready = PlayerPrefs.GetInt("ELVOVEX_Rate_Ready") == 1;

                    string savedDate = PlayerPrefs.GetString("ELVOVEX_Date_Rated");
                    if(savedDate != string.Empty)
                    {
                        date_rated = long.Parse(savedDate);
                    }
                    else
                    {
                        date_rated = DateTime.Today.ToOADate();
                    }
                }
                else
                {
                    un_rate_time_count = PlayerPrefs.GetInt("ELVOVEX_Rate_Log_Count");
                }

           
        }



       

    }
}
