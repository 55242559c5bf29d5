/*
 * Fills a grid with the user's Facebook friends ranked by score each time the object is enabled.
 * OnEnable marks the navigator busy and starts a permission chain. If the friends permission is
 * missing the user is asked to grant it; otherwise a missing publish permission is asked for
 * instead. Once granted, friends' scores are fetched. A failed fetch triggers a Facebook login
 * and, on success, reruns the whole chain. Any refusal or failure ends in NotAvailableLoadFriend,
 * which clears the busy flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fenvivan.Facebook {

    public class ELVOVEXFacebookLeaderboard : MonoBehaviour {

        [SerializeField]
        private ELVOVEXFacebookLeaderboardItem item_prefab;
        [SerializeField]
        private GridLayoutGroup layout_group;
        [SerializeField]
        private RectTransform back_button;

        private ELVOVEXFacebookService facebookService;
        private bool is_request_permission = false;

        private void OnEnable()
        {
            facebookService = ELVOVEXGameSystem.Instance.facebookService;
            // facebookService must be assigned before LoadFriendList, which reads it at once.
            LoadFriendList(); ELVOVEXGameSystem.Instance._navigator.SetBusy(true);
        }

        private void LoadFriendList()
        {
            ELVOVEXGameLanguage gameLanguage = ELVOVEXGameData.Instance.gameLanguage;

            if (facebookService.ContainsPermission(ELVOVEXFacebookService.USER_FRIENDS_PERMISSION))
            {
              
                if (facebookService.ContainsPermission(ELVOVEXFacebookService.PUBLISH_ACTIONS_PERMISSION))
                {
                    RequestFriendPerformFetch();
                }
                else
                {
                    ShowWithDialogConfirmRequest(gameLanguage.facebook_ask_publish, () =>
                    {
                        facebookService.PerformRequestPublishPermission((ELVOVEXFacebookResult publishResult) =>
                        {
                            if (publishResult.IsSuccessful)
                            {
                                RequestFriendPerformFetch();
                            }
                            else
                            {
                                NotAvailableLoadFriend();
                            }
                        });
                    });
                }
            }    
            else
            {
                // After the friends permission is granted here, scores are fetched directly
                // without going back to the publish-permission check.
                ShowWithDialogConfirmRequest(gameLanguage.facebook_ask_friends, () =>
                {
                    facebookService.PerformRequestUserFriendsPermission((ELVOVEXFacebookResult fbResult)=> 
                    {
                        if(fbResult.IsSuccessful)
                        {
                            RequestFriendPerformFetch();
                        }  
                        else
                        {
                            NotAvailableLoadFriend();
                        }         
                    });
                });
            }
        }

        private void ShowWithDialogConfirmRequest(string message, Action confirmAction)
        {
            // The third button label is left empty, so the dialog is used as a yes/no choice.
            DialogManager.Instance.SetLabel("Yes", "No", string.Empty);
            DialogManager.Instance.ShowSelectDialog(message,
            (bool result) =>
            {
                if (result)
                {
                    confirmAction?.Invoke();
                }
                else
                {
                    // Declining either permission dialog ends loading the same way a failed
                    // request does.
                    NotAvailableLoadFriend();
                }
            });
        }

        private void RequestFriendPerformFetch()
        {
            facebookService.PerformFetchUserFriendsScore(PerformComplete);
        }

        private void PerformComplete(ELVOVEXFacebookResult result)
        {
            if (result.IsSuccessful)
            {
                // Highest score first. OrderByDescending is stable, so tied friends keep the order
                // the fetch returned.
                IList<ELVOVEXFacebookUser> users = result.UserFriens.OrderByDescending(e => e.score).ToList();
                GenerateItem(users);
            }
            else
            {
                // A failed fetch is treated as a login problem. After a successful login the whole
                // permission chain runs again from the top.
                facebookService.PerformFacebookLogin((ELVOVEXFacebookResult loginResult) =>
                {
                    if (loginResult.IsSuccessful)
                    {
                        LoadFriendList();
                    }
                    else
                    {
                        NotAvailableLoadFriend();
                    }
                });
            }
        }

        private void GenerateItem(IList<ELVOVEXFacebookUser> users)
        {
            if (users == null)
            {
                NotAvailableLoadFriend();
                return;
            }

            is_request_permission = true;
            // The back action goes to the map through the ELVOVEXFacebookController on a parent
            // object, which must exist.
            ELVOVEXGameSystem.Instance._navigator.SetDialogState(() =>
            {
                GetComponentInParent<ELVOVEXFacebookController>().GotoMap();
            });

            int count = users.Count;

            Transform parent = layout_group.transform;
            // Old items are removed before the count check, so an empty friend list leaves an
            // empty grid.
            foreach (Transform child in parent)
            {
                Destroy(child.gameObject);
            }

            if (count == 0)
                return;

            RectTransform contentRect = layout_group.GetComponent<RectTransform>();

            // Each row counts its spacing. For example, cell height 100, spacing 10, five friends
            // and padding 20 top and bottom gives 110 × 5 + 40 = 590.
            float height = ((layout_group.cellSize.y + layout_group.spacing.y) *
                          count) + (layout_group.padding.bottom + layout_group.padding.top);

            contentRect.sizeDelta = new Vector2(contentRect.rect.width, height);
            //Generate User Item.
            for (int i = 0; i < count; i++)
            {
                ELVOVEXFacebookLeaderboardItem _item = Instantiate(item_prefab);
                _item.rank_num_text.text = "#" + (i + 1);
                // Ranks 1 to 3 get their crown and lower ranks get none. sp_img must carry an
                // ELVOVEXCrown.
                _item.sp_img.GetComponent<ELVOVEXCrown>().ShowCrown(i + 1);

                // Names up to 20 characters are shown whole. A 25-character name shows its first
                // 20 characters followed by " ...".
                if (users[i].userName.ToCharArray().Length <= 20)
                {
                    _item.name_text.text = users[i].userName;
                }
                else
                {
                    _item.name_text.text = users[i].userName.Substring(0, 20) + " ...";
                }

                float level = users[i].score;
                // The score is shown as a level count. Only values above 1 get the plural, so both
                // 0 and 1 read "LEVEL", and 12 reads "12  \tLEVELS".
                _item.score_text.text = level > 1 ? level + "  \tLEVELS" : level + "  \tLEVEL";

                // The picture coroutine runs on this component, so disabling the leaderboard stops
                // pictures still loading.
                StartCoroutine(facebookService.LoadUserImageRoundWithCache(users[i].userId, _item.sp_img));

                Transform t = _item.transform;
                t.name = "Item" + (i + 1);
                // The local scale is reset after parenting because SetParent keeps the world
                // transform, which can change the scale under the grid.
                t.SetParent(parent);
                t.localScale = Vector3.one;
            }
        }

        private void NotAvailableLoadFriend()
        {
            // Clears the navigator's busy flag so the user can leave the screen after a refusal or
            // failure.
            is_request_permission = true;
            ELVOVEXGameSystem.Instance._navigator.SetBusy(false);
        }

    }
}
