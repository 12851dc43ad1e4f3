/*
 * Runs a pick-a-hole bonus popup: each hole click randomly awards free games, credit or a gopher,
 * adds the award to running totals and refreshes the counters. A gopher or the twentieth pick ends
 * the round, and picks 9 and 18 add fixed bonuses. At the end, after a short delay, the totals go
 * to SlotController.StartMainFeatureGame and the window closes. If a sound panel exists, it is
 * shown first, and its close handler continues to the game. Validate keeps the inspector odds and
 * ranges consistent, both in the editor and in Start before the listeners are wired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Mirelix
{
    public class FeatureGoofySettingsController : PopUpsController
    {
        /// <summary>
        /// Award ranges are inclusive at both ends because the draws add one to the exclusive upper
        /// bound of Random.Range. Validate keeps each minimum at least 1 and each maximum no lower
        /// than its minimum.
        /// </summary>
        [Header("Win free games randomize")]
        [Space(8)]
        public int freeGamesMin = 20;
        public int freeGamesMax = 25;
        [Header("Win credit randomize")]
        public int creditMin = 1;
        public int creditMax = 4;
        /// <summary>
        /// Only the free-games and credit shares drive the draw; Validate overwrites the gopher
        /// share with whatever remains of 100.
        /// </summary>
        [Header("Win holes percentage")]
        public int freeGamesHolesPercentage = 60;
        public int creditHolesPercentage = 20;
        public int gooferHolesPercentage = 20;
        [Space(8)]
        public int freeGamesHolesWin9 = 15;
        public int creditHolesWin18 = 50000;

        public Text holesPlayedText;
        public Text creditText;
        public Text freeGames;
        public HoleButton[] holeButtons;


        // private
        private int freeGamesCount;
        private int credit;
        private int holesPlayed;

        /// <summary>
        /// Optional; when none is found in the scene, the round goes straight to the game.
        /// </summary>
        private FeatSoundSettngs soundPanel;


        private void OnValidate()
        {
            Validate();
        }

        private void Start()
        {
            // Hidden at startup so it appears only after the round ends, through GoToSound.
            soundPanel = FindObjectOfType<FeatSoundSettngs>();
            if(soundPanel) soundPanel.gameObject.SetActive(false);
            Validate();
            foreach (HoleButton hole in holeButtons)
            {
                // delete listeners
                hole.button.onClick.RemoveAllListeners();

                // The lambda captures this iteration's hole, so each button reveals its own
                // result.
                hole.button.onClick.AddListener(() =>
                {
                    holesPlayed++;

                    // r runs from 0 to 99. With the defaults 60/20, r 0–59 gives free games, 60–79
                    // gives credit and 80–99 gives the gopher. f and c are drawn on every click,
                    // even when unused.
                    int r = UnityEngine.Random.Range(0, 100);
                    int f = UnityEngine.Random.Range(freeGamesMin, freeGamesMax + 1);
                    int c = UnityEngine.Random.Range(creditMin, creditMax + 1);

                    if (r >= 0 && r < freeGamesHolesPercentage) //win free games
                    {
                        hole.ShowFreeGames(f);
                        freeGamesCount += f;
                        RefreshWindow();
                    }
                    else if (r >= freeGamesHolesPercentage && r < freeGamesHolesPercentage + creditHolesPercentage) // win credit
                    {
                        hole.ShowCredit(c);
                        credit += c;
                        RefreshWindow();
                    }
                    else if (r >= freeGamesHolesPercentage + creditHolesPercentage && r <= 100) // show gopher
                    {
                        // A gopher ends the round at once, skipping the 20-pick and milestone
                        // checks below.
                        hole.ShowGopher();
                        RefreshWindow();

                        if(soundPanel)
                            StartCoroutine(GoToSound());
                        else
                            StartCoroutine(GoToGame());
                        return;
                    }

                    // last box
                    if (holesPlayed >= 20)
                    {
                        if(soundPanel)
                            StartCoroutine(GoToSound());
                        else
                            StartCoroutine(GoToGame());
                        return;
                    }


                    // 9 boxes
                    if (holesPlayed == 9)
                    {
                        // Milestone bonuses stack with this pick's own award: a free-games draw of
                        // 22 on pick 9 adds 22 + 15 = 37.
                        freeGamesCount += freeGamesHolesWin9;
                        RefreshWindow();
                    }
                    // 18 boxes
                    if (holesPlayed == 18)
                    {
                        credit += creditHolesWin18;
                        RefreshWindow();
                    }
                });
            }
        }

        public override void RefreshWindow()
        {
            // Each text reference is optional, and missing ones are skipped.
            if(creditText)
            creditText.text = credit.ToString();
            if(freeGames)
            freeGames.text = freeGamesCount.ToString();
            if(holesPlayedText) holesPlayedText.text = holesPlayed.ToString();
            base.RefreshWindow();
        }


        private void Validate()
        {
            freeGamesMin = Mathf.Max(freeGamesMin, 1);
            freeGamesMax = Mathf.Max(freeGamesMin, freeGamesMax);

            creditMin = Mathf.Max(creditMin, 1);
            creditMax = Mathf.Max(creditMin, creditMax);

            freeGamesHolesPercentage = Mathf.Clamp(freeGamesHolesPercentage, 0, 100);
            creditHolesPercentage = Mathf.Clamp(creditHolesPercentage, 0, 100);
            gooferHolesPercentage = Mathf.Clamp(gooferHolesPercentage, 0, 100);

            // Caps credit so the two drawn shares never exceed 100; for example, free 70 and
            // credit 50 become credit 30, leaving the gopher 0.
            creditHolesPercentage = Mathf.Min(creditHolesPercentage, 100 - freeGamesHolesPercentage);
            creditHolesPercentage = Mathf.Max(creditHolesPercentage, 0);

            gooferHolesPercentage = 100 - freeGamesHolesPercentage - creditHolesPercentage;
        }

        /// <summary>
        /// Waits one second after the last reveal, then shows the sound panel; the game starts only
        /// once SoundClose_Click runs.
        /// </summary>
        private IEnumerator GoToSound()
        {
            SetControlActivity(false);
            yield return new WaitForSeconds(1.0f);
            soundPanel.gameObject.SetActive(true);
        }

        /// <summary>
        /// Waits 1.5 seconds, then passes the accumulated free games and credit to the slot
        /// controller before closing this window.
        /// </summary>
        private IEnumerator GoToGame()
        {
            SetControlActivity(false);
            yield return new WaitForSeconds(1.5f);
            SlotController.Instance.StartMainFeatureGame(freeGamesCount, credit);
            CloseWindow();
        }

        /// <summary>
        /// Starts the delayed game launch on this object, then hides the panel; soundPanel must
        /// have been found in Start, because it is used here without a check.
        /// </summary>
        public void SoundClose_Click()
        {
            StartCoroutine(GoToGame());
            soundPanel.gameObject.SetActive(false);
        }
    }

}
