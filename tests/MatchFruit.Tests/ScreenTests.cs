/*
 * Builds in-level dialogs, board effects, map screens and the more-games panel from bare game
 * objects. Level supplies a LevelManager in a chosen state, Menu supplies a hidden dialog under
 * CanvasGlobal, and Set fills named fields in pairs. Most tests wire every part while the object
 * is inactive and then activate it, so the components' enable and start code sees a complete tree.
 * They then drive frames with TestWorld.Run, back-key presses or clicks, and check positions,
 * sprites, texts, flags and the level's state. The more-games tests download a feed from
 * TestWorld's web server, and one test routes a picture through a local listener that returns a
 * page instead of an image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MatchFruit.Tests.TestWorld;
using Slide = ELVOVEXAnimatoinBase.AnimationAction;

namespace MatchFruit.Tests
{
    /// <summary>
    /// In-level screens, board effects, map screens and the more-games panel, on the objects their
    /// scenes hold, built here with a LevelManager holding the level's state.
    /// </summary>
    public class ScreenTests
    {
        /// <summary>
        /// Every screen test gets a SoundBase and a LevelManager, and the game state is set before
        /// any dialog is enabled.
        /// </summary>
        static LevelManager Level(GameState state = GameState.Playing)
        {
            new GameObject("SoundBase").AddComponent<SoundBase>();
            LevelManager level = new GameObject("LevelManager").AddComponent<LevelManager>();
            level.gameStatus = state;
            return level;
        }

        // A hidden menu of CanvasGlobal; with a slide, its dialog child "Image" slides in and out.
        static GameObject Menu(string name, Slide slide = Slide.NONE)
        {
            // Several menus in one test share the first CanvasGlobal found, and a new canvas is
            // made only when none exists yet.
            GameObject menu = Ui(name, GameObject.Find("CanvasGlobal")?.transform ?? Ui("CanvasGlobal")).gameObject;
            // Hidden first, so its AnimationManager and dialog parts are in place before it is
            // shown.
            menu.SetActive(false);
            menu.AddComponent<AnimationManager>();
            if (slide != Slide.NONE) Ui<ELVOVEXDialogAnimationController>("Image", menu.transform).animationAction = slide;
            return menu;
        }

        /// <summary>
        /// Converts 0 to 255 channel values into a Color with full alpha, e.g. 0x8D becomes about
        /// 0.553.
        /// </summary>
        static Color Rgb(int r, int g, int b) { return new Color(r / 255f, g / 255f, b / 255f, 1f); }

        /// <summary>
        /// Compares within 0.001, so float drift from the animations does not fail the check.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual); }

        // ---- In-level screens ----

        [Theory]
        [InlineData(GameState.Playing, false, false, true)]
        [InlineData(GameState.Playing, true, false, false)]
        [InlineData(GameState.Playing, false, true, false)]
        [InlineData(GameState.PreFailed, false, false, false)]
        public void BackKeyPausesOnlyWhilePlayingWithNoMatchCheckOrDialog(GameState state, bool checkingMatch, bool dialogShown, bool pauses)
        {
            // Only the first case pauses: the game is playing, with no match check running and no
            // dialog shown.
            TestWorld.Reset();
            LevelManager level = Level(state);
            Set(level, "isCheckingMatch", checkingMatch, "_isDialogShow", dialogShown);
            GameObject menu = Menu("MenuPause", Slide.MOVE_FROM_UP), hud = Ui("PlayGround").gameObject;
            // The HUD is hidden while its navigator, GUI events and pause button are attached,
            // then shown so it starts with them in place.
            hud.SetActive(false);
            ELVOVEXPlayGroundNavigator navigator = hud.AddComponent<ELVOVEXPlayGroundNavigator>();
            Set(navigator, "_guiEvent", hud.AddComponent<GUIEvents>(), "_buttonPuase", Ui("Pause", hud.transform));
            hud.SetActive(true);

            // If the back key pauses, the pause menu shows and the level is marked paused.
            // Otherwise both stay off.
            PressBack();
            Assert.Equal(new[] { pauses, pauses }, new[] { menu.activeSelf, level._isPause });
            if (!pauses) return;
            // The pause dialog's Image ends at (0,0), meaning it has fully slid in.
            Assert.Equal(Vector2.zero, ((RectTransform)menu.transform.GetChild(0)).anchoredPosition);
            // A second back press closes the pause menu and unpauses the level.
            PressBack();
            Assert.Equal(new[] { false, false }, new[] { menu.activeSelf, level._isPause });
        }

        // Marks TargetCheck1, TargetCheck2, TargetUnCheck1, TargetUnCheck2 where PreFailed looks them up.
        static Transform[] Marks(GameObject menu)
        {
            return new[] { "Check1", "Check2", "UnCheck1", "UnCheck2" }.Select(m => Ui("Image/Image/Banner/Targets/Target" + m, menu.transform)).ToArray();
        }

        /// <summary>
        /// Score 500 against star1 of 400 meets the first star, while 300 misses it. A moves limit
        /// offers +5 and a time limit +30.
        /// </summary>
        [Theory]
        [InlineData(Target.BLOCKS, 2, 0, false, 500, LIMIT.MOVES, true, false, true, "+5")]
        [InlineData(Target.BLOCKS, 0, 0, false, 300, LIMIT.TIME, false, true, false, "+30")]
        [InlineData(Target.INGREDIENT, 0, 3, false, 500, LIMIT.MOVES, true, false, true, "+5")]
        [InlineData(Target.INGREDIENT, 2, 0, false, 500, LIMIT.MOVES, true, true, true, "+5")]
        [InlineData(Target.COLLECT, 2, 0, true, 500, LIMIT.TIME, true, false, true, "+30")]
        [InlineData(Target.SCORE, 0, 0, false, 300, LIMIT.MOVES, true, false, false, "+5")]
        public void FailedScreensTickEachGoalAndShowTheContinueOffer(Target target, int blocks, int ingredients, bool blockItems, int score, LIMIT limit, bool inApps, bool goalMet, bool starMet, string bonus)
        {
            TestWorld.Reset();
            // The level sits in PreFailed with FailedCost 12, which the price label is expected to
            // show.
            Set(Level(GameState.PreFailed), "target", target, "TargetBlocks", blocks, "ingrCountTarget", new[] { 0, ingredients }, "_isHaveblockitem", blockItems,
                "star1", 400, "limitType", limit, "FailedCost", 12, "enableInApps", inApps);
            // Score is static on LevelManager, so it is set apart from the instance fields.
            LevelManager.Score = score;
            GameObject preFailed = Menu("PreFailed"), failed = Menu("MenuFailed");
            Transform[] preMarks = Marks(preFailed), failedMarks = Marks(failed);
            Text price = Ui<Text>("Buy/Price", preFailed.transform);
            Set(preFailed.AddComponent<PreFailed>(), "_price_text", price, "buttonContinue", Ui("Continue", preFailed.transform));
            // For a time limit the limit controller shows icon 0 with +30, and for moves icon 1
            // with +5. It writes the bonus to both the paid and the video offer.
            ELVOVEXLimitTypeControllers offer = preFailed.AddComponent<ELVOVEXLimitTypeControllers>();
            Sprite[] icons = Sprites(2);
            Image icon = Ui<Image>("Continue/Icon", preFailed.transform);
            Text bonusText = Ui<Text>("Continue/Bonus", preFailed.transform), videoText = Ui<Text>("Video/Bonus", preFailed.transform);
            Set(offer, "_limitType", icons, "_continuePlay", icon, "_videoPlay", Ui<Image>("Video/Icon", preFailed.transform),
                "_bonus_move_time", bonusText, "_bonus_move_time_video", videoText);
            Set(failed.AddComponent<ELVOVEXMenuFailed>(), "TargetCheck1", failedMarks[0], "TargetCheck2", failedMarks[1], "TargetUnCheck1", failedMarks[2], "TargetUnCheck2", failedMarks[3]);

            // Both screens are shown only after every field is set, since they read the level and
            // set their marks when shown.
            preFailed.SetActive(true);
            failed.SetActive(true);
            // Each screen checks the met goal and star and marks the unmet ones unchecked. For
            // example, BLOCKS with 2 left and 500 points gives an unchecked goal and a checked
            // star.
            foreach (Transform[] marks in new[] { preMarks, failedMarks })
                Assert.Equal(new[] { goalMet, starMet, !goalMet, !starMet }, marks.Select(m => m.gameObject.activeSelf));
            Assert.Equal("12", price.text);
            // The Buy part is hidden when in-app purchases are off.
            Assert.Equal(inApps, preFailed.transform.Find("Buy").gameObject.activeSelf);
            Assert.Equal(new[] { bonus, bonus }, new[] { bonusText.text, videoText.text });
            Assert.Same(icons[bonus == "+30" ? 0 : 1], icon.sprite);
        }

        /// <summary>
        /// The big frame is expected when non-score goals reach three, counting each ingredient
        /// kind with a target plus one for blocks. For example, 1,1,0 with 2 blocks counts three,
        /// while 0,1,0 with 2 blocks counts two.
        /// </summary>
        [Theory]
        [InlineData(Target.SCORE, new[] { 1, 1, 1 }, 2, false)]
        [InlineData(Target.INGREDIENT, new[] { 1, 1, 1 }, 0, true)]
        [InlineData(Target.COLLECT, new[] { 1, 1, 0 }, 2, true)]
        [InlineData(Target.INGREDIENT, new[] { 1, 1, 0 }, 0, false)]
        [InlineData(Target.INGREDIENT, new[] { 0, 1, 0 }, 2, false)]
        public void PrePlayPicksTheBigFrameForManyGoals(Target target, int[] ingredients, int blocks, bool big)
        {
            TestWorld.Reset();
            Set(Level(GameState.PrepareGame), "target", target, "ingrCountTarget", ingredients, "TargetBlocks", blocks);
            GameObject menu = Menu("PrePlay");
            Image border = Ui<Image>("Border", menu.transform);
            Text description = Ui<Text>("Description", menu.transform);
            Sprite[] sprites = Sprites(2);
            // The description's own position, (10,-60), is kept for the big frame. The small frame
            // moves the border to (-30,0) and the description to (30,-115).
            Set(menu.AddComponent<ELVOVEXPrePlayController>(), "_prePlay_component", menu.AddComponent<PrePlay>(), "_borader", border, "_discription", description,
                "_sprite_borader", sprites, "_discription_original_positon", new Vector2(10, -60));

            menu.SetActive(true);
            Assert.Same(sprites[big ? 0 : 1], border.sprite);
            Assert.Equal(big ? Vector2.zero : new Vector2(-30, 0), border.rectTransform.anchoredPosition);
            Assert.Equal(big ? new Vector2(10, -60) : new Vector2(30, -115), description.rectTransform.anchoredPosition);
        }

        [Fact]
        public void LifeShopShowsTheRefillPriceAndTheTimerReplacesLivesWhenFullOrEmpty()
        {
            TestWorld.Reset();
            LevelManager level = Level();
            GameObject shop = Menu("LiveShop");
            Text price = Ui<Text>("Image/Image/BuyLife/Price", shop.transform);
            // The shop reads the price and the in-app switch when shown, which is why it is hidden
            // and shown again after enableInApps changes below.
            shop.AddComponent<LifeShop>();
            shop.SetActive(true);
            Assert.Equal("12", price.text);
            Assert.True(price.transform.parent.gameObject.activeSelf);
            shop.SetActive(false);
            level.enableInApps = false;
            shop.SetActive(true);
            Assert.False(price.transform.parent.gameObject.activeSelf);

            GameObject hud = Ui("Lives").gameObject;
            Text life = Ui<Text>("Life", hud.transform), timer = Ui<Text>("Timer", hud.transform);
            // The timer starts disabled, and the controller switches between the lives text and
            // the timer as the count changes.
            timer.enabled = false;
            Set(hud.AddComponent<ELVOVEXLifeTimerController>(), "_lifeText", life, "_timerText", timer);
            // At 5 and at 0 lives the timer replaces the lives text. At 3 the lives show and the
            // timer is off.
            foreach (int count in new[] { 5, 3, 0 })
            {
                // The count is changed directly, and a short run lets the controller react.
                ELVOVEXGameData.Instance._life_counter = count;
                TestWorld.Run(0.1f);
                Assert.Equal(new[] { count != 3, count == 3 }, new[] { timer.enabled, life.gameObject.activeSelf });
            }
        }

        [Fact]
        public void TutorialPagesWithNextAndBackDisabledAtTheEnds()
        {
            TestWorld.Reset();
            Level();
            GameObject menu = Menu("Tutorial");
            Tutorial tutorial = menu.AddComponent<Tutorial>();
            tutorial.sprites = Sprites(3);
            tutorial.image = Ui<Image>("Page", menu.transform);
            // Next and Back are wired to the tutorial's own methods, as scene buttons would be.
            Button next = Ui<Button>("Next", menu.transform), back = Ui<Button>("Back", menu.transform);
            Set(tutorial, "next", next.transform, "back", back.transform);
            next.onClick.AddListener(() => tutorial.Next((RectTransform)next.transform));
            back.onClick.AddListener(() => tutorial.Back((RectTransform)back.transform));
            // Shown on page 0, Back starts disabled and Next enabled.
            menu.SetActive(true);
            Assert.Equal(new[] { false, true }, new[] { back.interactable, next.interactable });

            // A tap on a disabled end does nothing.
            foreach (var (button, page) in new[] { ("Next", 1), ("Next", 2), ("Next", 2), ("Back", 1), ("Back", 0), ("Back", 0) })
            {
                // The click goes through the UI by path, so a disabled button ignores the tap. The
                // sequence reaches page 2, taps Next once more, returns to page 0 and taps Back
                // once more.
                TestWorld.Click("CanvasGlobal/Tutorial/" + button);
                // Half a second lets the page change finish before the sprite is compared.
                TestWorld.Run(0.5f);
                Assert.Same(tutorial.sprites[page], tutorial.image.sprite);
                Assert.Equal(new[] { page > 0, page < 2 }, new[] { back.interactable, next.interactable });
            }
        }

        [Fact]
        public void InGameTutorialShowsOnceForItsLevelAndPlayResumes()
        {
            TestWorld.Reset();
            LevelManager level = Level(GameState.Tutorial);
            // The current level is 3, so only the second entry, the one for level 3, applies.
            level.currentLevel = 3;
            Sprite[] pictures = Sprites(2);
            new GameObject("Level").AddComponent<ELVOVEXInGameTutorial>()._tutorial = new[]
            {
                new InGameTutorialData { _levelNumber = 1, _sprites = new[] { pictures[0] } },
                new InGameTutorialData { _levelNumber = 3, _sprites = new[] { pictures[1] } }
            };
            GameObject tip = Menu("InGameTutorial");
            ELVOVEXInGameTutorialMenu page = tip.AddComponent<ELVOVEXInGameTutorialMenu>();
            Set(page, "_imgTutorial", Ui<Image>("Picture", tip.transform), "_txtTutorial", Ui<Text>("Tip", tip.transform), "_txtTips", Ui<Text>("Title", tip.transform),
                "_txtLetsGo", Ui<Text>("Go", tip.transform));
            GameFieldAnim field = new GameObject("GameField").AddComponent<GameFieldAnim>();
            TestWorld.Run(0.1f);
            // EndAnimGamField is non-public, so reflection calls it as the end of the field's
            // entry animation would.
            MethodInfo animationEnd = typeof(GameFieldAnim).GetMethod("EndAnimGamField", BindingFlags.Instance | BindingFlags.NonPublic);

            animationEnd.Invoke(field, null);
            Assert.True(tip.activeSelf);
            Assert.Same(pictures[1], page._imgTutorial.sprite);
            Assert.Equal(450, page._imgTutorial.rectTransform.sizeDelta.y);
            Assert.Equal(new[] { "Tutorial_Level_2", "Tips", "let's go!" }, new[] { page._txtTutorial.text, page._txtTips.text, page._txtLetsGo.text });
            // Showing the tip also moves the level from Tutorial to Playing.
            Assert.Equal(GameState.Playing, level.gameStatus);

            // With the tip hidden and the state set back to Tutorial, a second animation end does
            // not show the tip again but still starts play.
            tip.SetActive(false);
            level.gameStatus = GameState.Tutorial;
            animationEnd.Invoke(field, null);
            Assert.False(tip.activeSelf);
            Assert.Equal(GameState.Playing, level.gameStatus);
        }

        [Fact]
        public void GoalCounterCountsDownAsDoneOverTotalAndTicks()
        {
            TestWorld.Reset();
            GameObject goal = Ui("Goal").gameObject, check = Ui("Checked", goal.transform).gameObject;
            check.SetActive(false);
            ELVOVEXText counter = Ui<ELVOVEXText>("Count", goal.transform);
            // The first value written fixes the total. 20 left shows 00/20, and then 5 left shows
            // 15 done out of 20.
            foreach (var (left, shown) in new[] { ("20", "00/20"), ("5", "15/20") })
            {
                counter.text = left;
                Assert.Equal(shown, counter.text);
            }
            TestWorld.Run(0.5f);
            Assert.False(check.activeSelf);
            // Zero left shows 20/20 in green. The checked mark appears between 0.1 and 0.3 seconds
            // later, not at once.
            counter.text = "0";
            Assert.Equal("20/20", counter.text);
            Assert.Equal(Rgb(0x8D, 0xFF, 0x18), counter.color);
            TestWorld.Run(0.1f);
            Assert.False(check.activeSelf);
            TestWorld.Run(0.2f);
            Assert.True(check.activeSelf);

            // Shown again for the next level, it starts over with a new total.
            counter.gameObject.SetActive(false);
            // Disabling the counter hides the mark and restores white immediately, without running
            // a frame.
            Assert.False(check.activeSelf);
            Assert.Equal(Color.white, counter.color);
            counter.gameObject.SetActive(true);
            // The first value after re-enabling, 8, becomes the new total and is padded to two
            // digits.
            counter.text = "8";
            Assert.Equal("00/08", counter.text);
        }

        [Theory]
        [InlineData("MenuPause", Slide.MOVE_FROM_UP, 0, 1800, false, true)]
        [InlineData("PlayVideo", Slide.MOVE_FROM_LEFT, -1000, 0, false, true)]
        [InlineData("MenuFailed", Slide.MOVE_FOROM_DOWN, 0, -1800, true, false)]
        [InlineData("BoostShop", Slide.MOVE_FROM_RIGTH, 1000, 0, true, true)]
        [InlineData("BoostShop", Slide.MOVE_FROM_RIGTH, 1000, 0, false, false)]
        public void DialogSlidesInFromItsSidePausesByDialogAndSlidesOutOnClose(string name, Slide side, float x, float y, bool playGround, bool pauses)
        {
            // Whether a dialog pauses depends on both the dialog and the navigator state. For
            // example, BoostShop pauses on the play ground but not elsewhere.
            TestWorld.Reset();
            LevelManager level = Level();
            // Puts the navigator into the play-ground state for the cases that need it.
            if (playGround) ELVOVEXGameSystem.Instance._navigator.SetGameState(ELVOVEXNavigator.GameState.PLAY_GROUND);
            GameObject menu = Menu(name, side);
            RectTransform dialog = (RectTransform)menu.transform.GetChild(0);
            Vector2 start = new Vector2(x, y);

            menu.SetActive(true);
            // When shown, the dialog sits at its start offset, e.g. (1000,0) for one sliding in
            // from the right.
            Assert.Equal(start, dialog.anchoredPosition);
            Assert.Equal(new[] { true, pauses }, new[] { level._isDialogShow, level._isPause });
            TestWorld.Run(0.5f);
            Assert.Equal(Vector2.zero, dialog.anchoredPosition);
            // Only MenuFailed marks the level as lost.
            Assert.Equal(name == "MenuFailed", level._isLoseGame);

            // The back key closes the top dialog: it slides out past its start side and hides.
            PressBack(0.5f);
            Vector2 end = dialog.anchoredPosition;
            // The dot product of the end and start offsets must exceed the start's squared length.
            // For a start of (0,1800), that means ending above 1800.
            Assert.True(end.x * x + end.y * y > x * x + y * y, "closed at " + end);
            Assert.Equal(new[] { false, false, false }, new[] { menu.activeSelf, level._isDialogShow, level._isPause });
        }

        // ---- Board effects ----

        static Square[,] Board(LevelManager level, int size)
        {
            // Row r and column c sit at world (c,-r), so rows go downwards. Each item starts on
            // its square at scale 0.6 and points back to that square.
            Square[,] grid = new Square[size, size];
            for (int r = 0; r < size; r++)
            {
                for (int c = 0; c < size; c++)
                {
                    Square square = grid[r, c] = new GameObject("Square").AddComponent<Square>();
                    Set(square, "row", r, "col", c, "item", new GameObject("Item").AddComponent<Item>());
                    square.item.square = square;
                    square.transform.position = square.item.transform.position = new Vector3(c, -r, 0);
                    square.item.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                }
            }
            // The level's flat squaresArray is filled row by row, because Cast walks a
            // two-dimensional array in row-major order.
            level.squaresArray = grid.Cast<Square>().ToArray();
            return grid;
        }

        [Fact]
        public void ItemAnimationPushesAndScalesTheNeighboursOfASquareAndBringsThemBack()
        {
            TestWorld.Reset();
            Square[,] grid = Board(Level(), 5);
            GameObject block = new GameObject("Block");
            // A block on the square below the centre is moved along with the items around it.
            block.transform.position = grid[3, 2].transform.position;
            grid[3, 2].block.Add(block);
            ELVOVEXItemAnimation effects = new GameObject("Effects").AddComponent<ELVOVEXItemAnimation>();

            // At 0.35 s the item above moves from y -1 to -0.91, the one to the right from x 3 to
            // 3.09, and the diagonal one by 0.05 on each axis. Direct neighbours grow to 0.9, the
            // far corner to 0.68, and the centre keeps 0.6.
            effects.AffectAnimation(grid[2, 2]);
            TestWorld.Run(0.35f);
            Near(new Vector3(2, -1 + 0.09f, 0), grid[1, 2].item.transform.position);
            Near(new Vector3(1 - 0.05f, -2, 0), grid[2, 1].item.transform.position);
            Near(new Vector3(3 + 0.09f, -2, 0), grid[2, 3].item.transform.position);
            Near(new Vector3(1 - 0.05f, -1 + 0.05f, 0), grid[1, 1].item.transform.position);
            Near(new Vector3(2, -3 - 0.09f, 0), block.transform.position);
            Near(new Vector3(0.9f, 0.9f, 1), grid[1, 2].item.transform.localScale);
            Near(new Vector3(0.68f, 0.68f, 1), grid[0, 0].item.transform.localScale);
            Near(new Vector3(0.6f, 0.6f, 1), grid[2, 2].item.transform.localScale);
            // Another half second brings every item back to its square at scale 0.6, and the block
            // back to its square.
            TestWorld.Run(0.5f);
            foreach (Square square in grid)
            {
                Near(square.transform.position, square.item.transform.position);
                Near(new Vector3(0.6f, 0.6f, 1), square.item.transform.localScale);
            }
            Near(grid[3, 2].transform.position, block.transform.position);

            // A swap pushes the bystanders but not the partner square.
            effects.AffectAnimation(grid[2, 2], grid[2, 3].item);
            // With grid[2,3]'s item as the swap partner, that item stays at (3,-2) while the left
            // neighbour is still pushed.
            TestWorld.Run(0.15f);
            Near(new Vector3(3, -2, 0), grid[2, 3].item.transform.position);
            Near(new Vector3(1 - 0.05f, -2, 0), grid[2, 1].item.transform.position);
            // AffectAnimationBack returns the pushed neighbours, so 0.2 s later the left item is
            // back at x 1.
            effects.AffectAnimationBack(grid[2, 2], grid[2, 3].item);
            TestWorld.Run(0.2f);
            Near(new Vector3(1, -2, 0), grid[2, 1].item.transform.position);
        }

        [Theory]
        [InlineData(false, 0, GameState.Win)]
        [InlineData(true, 2, GameState.Playing)]
        public void CollectedPieceFliesToItsGoalAndLowersTheIngredientCount(bool blockItems, int blocks, GameState end)
        {
            // With no block goal, the last collected ingredient wins the level. With blocks still
            // to clear, play continues.
            TestWorld.Reset();
            LevelManager level = Level();
            // Two ingredients of key 1 are needed before the loop starts.
            Set(level, "ingrCountTarget", new[] { 0, 2 }, "_isHaveblockitem", blockItems, "TargetBlocks", blocks);
            Vector3 goal = new Vector3(4, 6, 0);
            for (int left = 1; left >= 0; left--)
            {
                ELVOVEXItemProperty piece = new GameObject("Ingredient").AddComponent<ELVOVEXItemProperty>();
                piece.itemPropertyType = ELVOVEXItemProperty.ITEMPROPERTYTYPE.INGREDIENT;
                piece.key = 1;
                // The piece flies toward the goal and shrinks. The count is lowered only when the
                // piece is gone, not when it arrives.
                piece.OnStart(goal, 0.2f, level, true);
                TestWorld.Run(0.7f);
                Assert.True((piece.transform.position - goal).magnitude < 0.5f);
                Assert.True(piece.transform.localScale.x < 0.5f);
                Assert.Equal(left + 1, level.ingrCountTarget[1]);
                // Within 0.3 s more, the piece is destroyed and the counter drops by one.
                Assert.True(TestWorld.RunUntil(() => piece == null, 0.3f));
                Assert.Equal(left, level.ingrCountTarget[1]);
                Assert.Equal(left > 0 ? GameState.Playing : end, level.gameStatus);
            }
        }

        [Theory]
        [InlineData(SquareTypes.WIREBLOCK, 0xF7, 0xFC, 0xFC)]
        [InlineData(SquareTypes.DOUBLEBLOCK, 0x85, 0xE3, 0x15)]
        [InlineData(SquareTypes.ROOTTREE, 0xBF, 0xE5, 0x04)]
        [InlineData(SquareTypes.EMPTY, 0x9F, 0x5E, 0x20)]
        public void ColourBurstTakesItsSquareTypeColourAndGoesAfterASecond(SquareTypes type, int r, int g, int b)
        {
            TestWorld.Reset();
            GameObject burst = new GameObject("Burst");
            ParticleSystem[] systems = { burst.AddComponent<ParticleSystem>(), Ui<ParticleSystem>("Sparks", burst.transform), Ui<ParticleSystem>("Smoke", burst.transform) };
            ELVOVEXAffectColorController colour = burst.AddComponent<ELVOVEXAffectColorController>();
            // Only the two child systems are handed over, yet the root system is checked too, so
            // the controller also colours the system on its own object.
            Set(colour, "_particleSystem", systems[1], "_particleSystem_1", systems[2]);

            // Setting ItemRootAffect colours all three systems at once, e.g. DOUBLEBLOCK gives
            // 0x85, 0xE3, 0x15.
            colour.ItemRootAffect = type;
            Assert.All(systems, s => Assert.Equal(Rgb(r, g, b), s.startColor));
            // The burst still exists at 0.9 s and is gone by 1.1 s.
            TestWorld.Run(0.9f);
            Assert.True(burst != null);
            TestWorld.Run(0.2f);
            Assert.True(burst == null);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MolePlaysItsFramesOnlyOnTheFirstMove(bool firstMove)
        {
            TestWorld.Reset();
            Level()._isItemMoveFirstTime = firstMove;
            GameObject mole = new GameObject("Mole");
            // Hidden while the frames and renderer are set, then enabled to start the animation.
            mole.SetActive(false);
            mole.transform.position = new Vector3(1, 2, 0);
            SpriteRenderer look = mole.AddComponent<SpriteRenderer>();
            Sprite[] frames = Sprites(6);
            Set(mole.AddComponent<MoleBlockAnimation>(), "mole_sprite", frames, "spriteRenderer", look);

            mole.SetActive(true);
            TestWorld.Run(0.5f);
            // Only on the first move does it animate: at 0.5 s frame 4 shows, and a drill hit
            // effect appears 0.5 above at z -15. Otherwise the sprite stays empty and no effect is
            // made.
            Assert.Same(firstMove ? frames[4] : null, look.sprite);
            GameObject hit = GameObject.Find("CFXM4 Drill Ground Hit (COLLIDE)(Clone)");
            Assert.Equal(firstMove, hit != null);
            if (firstMove) Near(new Vector3(1, 2.5f, -15), hit.transform.position);
            // Three seconds later the last frame, 5, shows.
            TestWorld.Run(3f);
            Assert.Same(firstMove ? frames[5] : null, look.sprite);
        }

        // ---- Map screens ----

        [Fact]
        public void MapShowsLevelNumberSavedStarsAndTheOpenLevelsScore()
        {
            TestWorld.Reset();
            // Level 7 is saved with 900 points and 2 stars in game data, and the same values go
            // into player prefs under the keys the map reads.
            ELVOVEXGameData.Instance.matchFruitData._dictionary_LevelSelect[7] = new Dictionary<string, int> { { "score", 900 }, { "star", 2 } };
            foreach (var (key, value) in new[] { ("Level.007.StarsCount", 2), ("OpenLevel", 7), ("Score7", 900) }) PlayerPrefs.SetInt(key, value);
            GameObject button = Ui("Level7").gameObject;
            GameObject[] stars = Enumerable.Range(1, 3).Select(i => Ui("Star" + i, button.transform).gameObject).ToArray();
            foreach (GameObject star in stars) star.SetActive(false);
            Level level = button.AddComponent<Level>();
            Set(level, "number", 7, "label", Ui<Text>("Label", button.transform), "lockimage", Ui("Lock", button.transform).gameObject);
            Text number = Ui<Text>("Level12/Button/Number");
            // The number text takes 12 from its object path under Level12.
            number.gameObject.AddComponent<MapLevelNumber>();
            GameObject board = Ui("Leadboard").gameObject;
            board.SetActive(false);
            Text score = Ui<Text>("Slot/Score", board.transform);
            board.AddComponent<Offlineleadboard>();

            // The leaderboard fills its score slot when shown and clears it when hidden again.
            board.SetActive(true);
            TestWorld.Run(0.1f);
            Assert.Equal(new[] { "7", "12", "900" }, new[] { level.label.text, number.text, score.text });
            Assert.False(level.lockimage.activeSelf);
            // Two of three stars show, matching the saved 2. The lock is hidden because level 7 is
            // open.
            Assert.Equal(new[] { true, true, false }, stars.Select(s => s.activeSelf));
            board.SetActive(false);
            Assert.Equal("", score.text);
        }

        [Theory]
        [InlineData(0, 0f)]
        [InlineData(3, -850f)]
        [InlineData(9, -2200f)]
        public void MapScrollsToTheHighestOpenLevelWithinBounds(int levelsWon, float scroll)
        {
            // Spots sit at y = 300n - 200 on 3200-high content inside a 1000-high screen, so the
            // scroll can go no lower than -2200. Three wins give -850, and nine wins are held at
            // that -2200 bound.
            TestWorld.Reset();
            // Levels 1 up to levelsWon are recorded with a score and one star.
            for (int n = 1; n <= levelsWon; n++)
                ELVOVEXGameData.Instance.matchFruitData._dictionary_LevelSelect[n] = new Dictionary<string, int> { { "score", 100 }, { "star", 1 } };
            GameObject map = Ui("LevelsMap").gameObject;
            map.SetActive(false);
            map.AddComponent<LevelsMap>();
            for (int n = 1; n <= 10; n++)
            {
                GameObject spot = Ui("Path/Level" + n, map.transform).gameObject;
                spot.AddComponent<MapLevel>().Number = n;
                ((RectTransform)spot.transform).anchoredPosition = new Vector2(0, 300 * n - 200);
            }
            RectTransform screen = Ui("Screen"), content = Ui("Content", screen);
            screen.sizeDelta = new Vector2(800, 1000);
            content.sizeDelta = new Vector2(800, 3200);
            // The screen and content rects are handed over by name, and the controller moves the
            // content when the map is shown.
            Set(map.AddComponent<ELVOVEXSetPositionListLevel>(), "screenContent", screen, "backgroundContent", content);

            map.SetActive(true);
            TestWorld.Run(0.1f);
            Assert.Equal(scroll, content.anchoredPosition.y, 3);
        }

        // ---- More games ----

        // The panel as the menu scene holds it: child 0 the panel, a button template with its parts.
        static ELVOVEXMoregameController MoreGames()
        {
            // A new launch holds no items or buttons (TestWorld.Reset does not restore static lists).
            ELVOVEXMoregameData.mgButtonCollection = new List<MoreGameItem>();
            // lst_Button is static too and would otherwise keep buttons created by a previous
            // test.
            ELVOVEXMoregameController.lst_Button.Clear();
            ELVOVEXMoregameController controller = Ui<ELVOVEXMoregameController>("MoreGame");
            GameObject panel = Ui("Panel", controller.transform).gameObject;
            // The panel is child 0 and starts hidden. Show opens it, and Hide closes it again.
            panel.SetActive(false);
            GameObject content = Ui("Content", panel.transform).gameObject, template = Ui("MoreGameButton").gameObject;
            // The template stays hidden so only its copies show. Each copy carries the button
            // event parts and a Border that starts hidden.
            template.SetActive(false);
            template.AddComponent<Button>();
            Set(controller, "contentPanel", content, "contentTransform", content.transform, "connection_text", Ui<Text>("Connection", panel.transform),
                "buttonBack", Ui<Image>("Back", panel.transform), "prefab_button", template,
                "moregameAnamation", new ELVOVEXMoregameController.MoreGameAnimation { time_Delay = 0.05f, time_Move = 0.1f });
            content.AddComponent<GridLayoutGroup>();
            Set(template.AddComponent<ELVOVEXMoregameButtonEvent>(), "loading_text", Ui<Text>("Loading", template.transform), "button_sprite", Ui<Image>("Picture", template.transform),
                "button_text", Ui<Text>("Name", template.transform), "border_image", Ui<Image>("Border", template.transform));
            // The Border is hidden until the button's picture loads, as the download test checks.
            template.transform.Find("Border").gameObject.SetActive(false);
            return controller;
        }

        static List<ELVOVEXMoregameButtonEvent> Buttons()
        {
            // Reads the button event from each created button, in the order the buttons were
            // added.
            return ELVOVEXMoregameController.lst_Button.Select(b => b.GetComponent<ELVOVEXMoregameButtonEvent>()).ToList();
        }

        [Fact]
        public void MoreGamesDownloadsTheFeedFillsPlaceholdersAndOpensTheStore()
        {
            TestWorld.Reset();
            ELVOVEXMoregameController panel = MoreGames();
            // Show turns the activity indicator on while the feed downloads.
            panel.Show();
            Assert.True(Handheld.ActivityIndicatorShown);
            // Buttons are made for both feed entries before their pictures arrive, each still
            // reading Loading... with no store address. The wait allows up to 300 seconds of
            // frames.
            Assert.True(TestWorld.RunUntil(() => ELVOVEXMoregameController.lst_Button.Count == 2, 300f));
            Assert.All(Buttons(), b => Assert.True(b.loading_text.text == "Loading..." && b.storeURL == null));

            // IsCompleteDownload is static and turns true once the pictures are in.
            Assert.True(TestWorld.RunUntil(() => ELVOVEXMoregameJSonConnection.IsCompleteDownload, 300f));
            TestWorld.Run(0.5f);
            Assert.False(Handheld.ActivityIndicatorShown);
            Assert.Equal(new[] { "Jewel Garden", "Candy Farm" }, Buttons().Select(b => b.button_text.text));
            Assert.All(Buttons(), b => Assert.True(b.gameObject.activeInHierarchy && b.border_image.gameObject.activeSelf && !b.loading_text.gameObject.activeSelf));
            // The first button shows the server's 16-pixel-wide picture.
            Assert.Equal(16, Buttons()[0].button_sprite.sprite.texture.width);
            // The item count is written to MGItemCount, which the offline test relies on.
            Assert.Equal("2", File.ReadAllText(Application.persistentDataPath + "/MGItemCount"));

            Button store = Buttons()[1].GetComponent<Button>();
            Assert.True(store.interactable);
            // Clicking the second button opens its market address.
            store.onClick.Invoke();
            Assert.Equal("market://details?id=com.fenvivan.candyfarm", Application.LastOpenedURL);

            // Hide with no callback destroys every button, empties the static list and hides the
            // panel again.
            panel.Hide(null);
            TestWorld.Run(1f);
            Assert.Empty(ELVOVEXMoregameController.lst_Button);
            Assert.Equal(0, panel.contentPanel.transform.childCount);
            Assert.False(panel.transform.GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void MoreGamesPictureThatIsNotAnImageKeepsAPlaceholderAndTheOtherGamesShow()
        {
            TestWorld.Reset();
            // Before the game server, a site that answers the first game's picture with a web page.
            string site = TestWorld.UnusedAddress();
            // The game server's base address is kept so the listener can pass every other request
            // on to it.
            string server = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
            using (System.Net.HttpListener web = new System.Net.HttpListener())
            using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
            {
                web.Prefixes.Add(site + "/");
                web.Start();
                // The listener runs on a worker thread. It answers the first game's picture with
                // an HTML page and fetches everything else from the game server. GetContext throws
                // once the listener is disposed, which ends the loop.
                System.Threading.Tasks.Task.Run(() =>
                {
                    try
                    {
                        while (true)
                        {
                            System.Net.HttpListenerContext c = web.GetContext();
                            string path = c.Request.Url.PathAndQuery;
                            byte[] body = path == "/moregame/img/1.png" ? System.Text.Encoding.UTF8.GetBytes("<html><body>Moved</body></html>") : client.GetByteArrayAsync(server + path).Result;
                            c.Response.OutputStream.Write(body, 0, body.Length);
                            c.Response.Close();
                        }
                    }
                    catch (Exception) { } // closed
                });
                // Pointing the web base at the listener makes all of the panel's requests go
                // through it.
                Environment.SetEnvironmentVariable("UNITY_WWW_BASE", site);
                ELVOVEXMoregameController panel = MoreGames();
                panel.Show();
                Assert.True(TestWorld.RunUntil(() => ELVOVEXMoregameJSonConnection.IsCompleteDownload, 300f));
                TestWorld.Run(0.5f);
                Assert.Equal(new[] { "Jewel Garden", "Candy Farm" }, Buttons().Select(b => b.button_text.text));
                // The first button keeps an 8-pixel-wide placeholder, while the second gets its
                // 16-pixel picture.
                Assert.Equal(new[] { 8, 16 }, Buttons().Select(b => b.button_sprite.sprite.texture.width));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MoreGamesOfflineShowsTheSavedListOrTheOfflineMessage(bool saved)
        {
            TestWorld.Reset();
            ELVOVEXMoregameController panel = MoreGames();
            // In the saved case, one online Show stores the list and pictures on disk before the
            // in-memory collection is cleared.
            if (saved)
            {
                panel.Show();
                Assert.True(TestWorld.RunUntil(() => ELVOVEXMoregameJSonConnection.IsCompleteDownload, 300f));
                panel.Hide(null);
                TestWorld.Run(1f);
                ELVOVEXMoregameData.mgButtonCollection.Clear(); // a later launch keeps only the files
            }
            // Offline from here on, so the second Show cannot download anything.
            Application.SetInternetReachability(NetworkReachability.NotReachable);

            panel.Show();
            TestWorld.Run(0.5f);
            // From saved files both games show again. With nothing saved, no buttons appear and
            // the offline message shows instead.
            Assert.Equal(saved ? new[] { "Jewel Garden", "Candy Farm" } : new string[0], Buttons().Select(b => b.button_text.text));
            Assert.All(Buttons(), b => Assert.True(b.gameObject.activeInHierarchy));
            Assert.Equal(!saved, panel.connection_text.gameObject.activeInHierarchy);
            if (!saved) Assert.Equal("No Internet Connection !", panel.connection_text.text);
        }
    }
}
