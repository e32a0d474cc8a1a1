/*
 * Drives a running kiosk through its background, shooting, select and filter screens, and checks
 * what each screen shows and what it leaves in the main form's state. Each test starts a Kiosk and
 * reaches a screen in one of two ways: it taps through the earlier screens, or it sets frmMain
 * fields on the UI thread and calls ShowChildForm. It then reads private controls and fields
 * through Kiosk.Field and compares pixels of frmSelect.frame with background files and made-up
 * shots. Helpers make six one-colour shots, read slot rectangles from frmSelect.strFrameInfo, and
 * turn a slot centre into a tap on the scaled preview. Most control and frame reads go through
 * kiosk.Ui so that they run on the UI thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using OpenCvSharp;
using Xunit;
using Point = System.Drawing.Point;

namespace BraneVia.Tests
{
    public class BackgroundSelectFilterTests
    {
        /// <summary>
        /// Layout folder names indexed by nSelectedFrame. Joined with Vertical or Horizontal, each
        /// gives the subfolder under a background set, and the cut layouts 4 and 5 reuse entries 0
        /// and 1.
        /// </summary>
        private static readonly string[] FramePaths = { "6242", "6422", "6432", "6411" };

        [Fact]
        public void BackgroundScreenListsCharacterAndBasicForEveryLayoutAndOrientation()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                kiosk.Screen<frmWelcome>();
                // This covers four layouts times two orientations, eight combinations, each on a
                // freshly shown background screen.
                for (int frame = 0; frame < 4; frame++)
                {
                    foreach (char direction in new[] { 'v', 'h' })
                    {
                        // Only layout 0 runs with the 2-inch cut, so AssertListed checks the
                        // cut-image pairing there and an empty cut file for every other layout.
                        bool cut = frame == 0;
                        // The layout, orientation and cut flag are set before ShowChildForm, since
                        // the listed files are expected to follow them.
                        kiosk.Ui(() =>
                        {
                            kiosk.Main.nSelectedFrame = frame;
                            kiosk.Main.chPictureDirection = direction;
                            kiosk.Main.bFrame2inchCut = cut;
                            kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_BACKGROUND);
                        });
                        frmBackground screen = kiosk.Screen<frmBackground>();
                        // For example, frame 1 with 'h' gives "6422/Horizontal".
                        string where = FramePaths[frame] + "/" + Orientation(direction);

                        // The Character tab opens first, with the backgrounds of every character.
                        string[] character = Directory.GetDirectories("./backgrounds/Character")
                            .SelectMany(d => Directory.GetFiles(d + "/" + where)).ToArray();
                        // At least two characters must add files, so the list is known to merge
                        // folders rather than show one character.
                        Assert.Contains(character, f => f.Contains("/Bear/"));
                        Assert.Contains(character, f => f.Contains("/Star/"));
                        AssertListed(kiosk, screen, character, cut);

                        // The thumbnails of the list left are let go.
                        Image[] left = Thumbnails(kiosk, screen).Select(thumbnail => thumbnail.Image).ToArray();
                        kiosk.Tap(screen, "picBasic");
                        Assert.All(left, image => Assert.True(Kiosk.Disposed(image)));
                        AssertListed(kiosk, screen, Directory.GetFiles("./backgrounds/Basic/" + where), cut);

                        // Going back to Character rebuilds the list and again preselects its first
                        // file.
                        kiosk.Tap(screen, "picCharacter");
                        AssertListed(kiosk, screen, character, cut);
                    }
                }
            }
        }

        [Fact]
        public void EventTabShowsItsReadyImageAndForwardWithNothingChosenAsksForABackground()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                // This test starts with a non-empty list, so it can see the Event tab emptying it.
                kiosk.ChooseHorizontalBasicBackground();
                kiosk.Ui(() => kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_BACKGROUND));
                frmBackground screen = kiosk.Screen<frmBackground>();
                Assert.NotEmpty(Thumbnails(kiosk, screen));

                kiosk.Tap(screen, "picEvent");
                // The Event tab shows picReady in place of the selected-background preview.
                Assert.True(kiosk.Ui(() => Kiosk.Field<PictureBox>(screen, "picReady").Visible));
                Assert.False(kiosk.Ui(() => Kiosk.Field<PictureBox>(screen, "picSelectedBackground").Visible));
                Assert.Empty(Thumbnails(kiosk, screen));
                // With no file chosen, forward has nothing to accept, which
                // AssertForwardAsksForABackground then checks.
                Assert.Equal("", kiosk.Main.strBackgroundImgFile);

                AssertForwardAsksForABackground(kiosk, screen);
            }
        }

        [Fact]
        public void CutListOfADifferentLengthListsNothingAndLetsNothingThrough()
        {
            // These add one file each to the Bear cut folder and the Basic cut folder of layout 0
            // portrait. That makes each cut list one longer than its full list.
            string[] extras =
            {
                "./backgrounds/Character/Bear/cutImage/6242/Vertical/zz_extra.png",
                "./backgrounds/Basic/cutImage/6242/Vertical/zz_extra.png",
            };
            using (Kiosk kiosk = Kiosk.Start())
            {
                try
                {
                    foreach (string extra in extras)
                    {
                        // Each extra is a copy of the first file already in its cut folder, so the
                        // extra is a readable image.
                        File.Copy(Directory.GetFiles(Path.GetDirectoryName(extra))[0], extra);
                    }
                    kiosk.Ui(() =>
                    {
                        kiosk.Main.nSelectedFrame = 0;
                        kiosk.Main.chPictureDirection = 'v';
                        kiosk.Main.bFrame2inchCut = true;
                        kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_BACKGROUND);
                    });
                    frmBackground screen = kiosk.Screen<frmBackground>();
                    // With mismatched counts no thumbnail is built and no file is preselected.
                    Assert.Empty(Thumbnails(kiosk, screen));
                    Assert.Equal("", kiosk.Main.strBackgroundImgFile);

                    kiosk.Tap(screen, "picBasic");
                    Assert.Empty(Thumbnails(kiosk, screen));
                    Assert.Equal("", kiosk.Main.strBackgroundImgFile);

                    AssertForwardAsksForABackground(kiosk, screen);
                }
                finally
                {
                    // The extras are removed even when an assert fails, so later tests see the
                    // folders as they were. File.Delete does not throw for a file that was never
                    // copied.
                    foreach (string extra in extras)
                    {
                        File.Delete(extra);
                    }
                }
            }
        }

        [Fact]
        public void TdBackgroundChosenOnTheScreenIsShotWithItsFigureThenPickedFilteredAndPrinted()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                // Portrait frames, layout 0 (2-inch cut, eight slots) as the frame screen preselects.
                kiosk.Tap(kiosk.Screen<frmWelcome>(), "pictureBox1");
                // Choosing portrait then forward on the frame screen keeps the layout the frame
                // screen preselects.
                kiosk.Tap(kiosk.Screen<frmFrameXY>(), "picVertical");
                kiosk.Tap(kiosk.Screen<frmFrame>(), "btnForward");
                frmBackground backgrounds = kiosk.Screen<frmBackground>();
                // First is used here for its side effect. It clicks thumbnails in order until the
                // chosen file's name starts with "TD", and throws if none does.
                Thumbnails(kiosk, backgrounds).First(thumbnail =>
                {
                    kiosk.Ui(() => Kiosk.Invoke(thumbnail, "OnClick", EventArgs.Empty));
                    return Path.GetFileName(kiosk.Main.strBackgroundImgFile).StartsWith("TD");
                });
                string background = kiosk.Main.strBackgroundImgFile;
                kiosk.Tap(backgrounds, "btnForward");
                kiosk.Screen<frmPrintCount>();

                // Paid: the payment step is left out.
                kiosk.Ui(() => kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_SHOOTING));
                frmShooting shooting = kiosk.Screen<frmShooting>();
                // The background chosen on the first screen carries through to shooting unchanged.
                Assert.Equal(background, kiosk.Main.strBackgroundImgFile);
                // The figure stands over the whole live view.
                PictureBox live = kiosk.Ui(() => Kiosk.Field<PictureBox>(shooting, "evfPictureBox1"));
                PictureBox figure = kiosk.Ui(() => Kiosk.Field<PictureBox>(shooting, "picModel"));
                Assert.True(kiosk.Ui(() => figure.Visible && figure.Image != null));
                // picModel is a child of the live view and has its size, so the figure covers the
                // whole live image.
                Assert.Same(live, kiosk.Ui(() => figure.Parent));
                Assert.Equal(kiosk.Ui(() => live.Size), kiosk.Ui(() => figure.Size));
                Kiosk.WaitFor(() => kiosk.Ui(() => live.Image), "a live-view frame");

                // This is a longer wait, because all six shots are taken and downloaded before the
                // select screen opens.
                frmSelect select = kiosk.Screen<frmSelect>(120);
                // Every photo kept in pictures/ carries one of the figures.
                Mat[] figures = Directory.GetFiles("./Models").Select(f => Cv2.ImRead(f, ImreadModes.Unchanged)).ToArray();
                Assert.Equal(6, frmShooting.pictureList.Distinct().Count());
                Assert.All(frmShooting.pictureList, photo =>
                {
                    Assert.StartsWith("./pictures/", Normal(photo));
                    Assert.True(figures.Any(f => Carries(photo, f)), photo + " has no figure");
                });

                // The background with the date, twice on the cut layout.
                Mat bare = Cv2.ImRead(background, ImreadModes.Unchanged);
                Mat changed = kiosk.Ui(() => Differences(frmSelect.frameOrigin, bare));
                // These are the two date areas: x 3340, width 348, height 75, at y 1120 and y
                // 2360. They do not overlap, so their counts can be summed.
                Rectangle[] dates = { new Rectangle(3340, 1120, 348, 75), new Rectangle(3340, 2360, 348, 75) };
                Assert.All(dates, date => Assert.True(Cv2.CountNonZero(changed[ToRect(date)]) > 500, "no date at " + date));
                // The total number of changed pixels equals the count inside the date areas, so
                // nothing outside them differs from the background file.
                Assert.Equal(Cv2.CountNonZero(changed), dates.Sum(date => Cv2.CountNonZero(changed[ToRect(date)])));
                // The six photos are offered.
                Assert.All(Boxes(select, 2, 7), box => Assert.NotNull(kiosk.Ui(() => box.Image)));
                Assert.All(kiosk.Main.SubMat, shot => Assert.False(shot.Empty()));

                // Each pick fills two slots.
                Rectangle[] slots = Slots(0, 'h');
                for (int pick = 0; pick < 4; pick++)
                {
                    kiosk.Tap(select, "pictureBox" + (2 + pick));
                    // Item3 is the alpha byte of a BGRA pixel. It reads 255 where a shot has been
                    // composed and 0 in a hole still empty. For example, after pick 1 slots 0 to 3
                    // are filled and slots 4 to 7 are clear.
                    Assert.All(slots.Take(pick * 2 + 2), slot => Assert.Equal(255, Pixel(kiosk, Centre(slot)).Item3));
                    Assert.All(slots.Skip(pick * 2 + 2), slot => Assert.Equal(0, Pixel(kiosk, Centre(slot)).Item3));
                }
                Assert.Equal(new[] { 0, 1, 2, 3 }, kiosk.Main.ArrSelectedIndex);

                // A tap on a filled slot takes its shot out, and the select screen then waits for
                // a new pick before it lets the customer on.
                TapPreview(kiosk, select, slots, 3);
                Assert.Equal(new[] { 0, -1, 2, 3 }, kiosk.Main.ArrSelectedIndex);
                for (int slot = 0; slot < slots.Length; slot++)
                {
                    Assert.Equal(slot / 2 == 1 ? 0 : 255, Pixel(kiosk, Centre(slots[slot])).Item3);
                }
                // Forward is refused while any position holds -1, so the state stays STATE_SELECT.
                kiosk.Tap(select, "picForward");
                Assert.Equal(frmMain.PHOTO_STATE.STATE_SELECT, kiosk.Main.PhotoState);
                // pictureBox7 is shot 5, and it goes into the freed position 1 rather than being
                // appended.
                kiosk.Tap(select, "pictureBox7");
                Assert.Equal(new[] { 0, 5, 2, 3 }, kiosk.Main.ArrSelectedIndex);
                kiosk.Tap(select, "picForward");

                frmFilter filter = kiosk.Screen<frmFilter>();
                WaitForVariants(kiosk, filter);
                // The variants array is captured so the pick can be compared by reference. Index 1
                // is the black-and-white variant.
                Mat[] variants = Kiosk.Field<Mat[]>(filter, "matFrame");
                kiosk.Tap(filter, "picBlackAndWhite");
                kiosk.Tap(filter, "btnForward");
                // The print screen receives the very Mat chosen on the filter screen.
                Assert.Same(variants[1], kiosk.Ui(() => Kiosk.Field<Mat>(kiosk.Screen<frmPrint>(), "image")));
            }
        }

        [Fact]
        public void PicksComposeTheShotsIntoTheHolesOfTheBackgroundWithTheDate()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                // The test uses made-up shots instead of the camera, so it can check each slot's
                // colour exactly.
                string[] shots = MakeShots();
                Rectangle[] slots = Slots(1, 'h');
                // A background whose art reaches into the first hole: the art stays over the shot.
                Rectangle art = new Rectangle(slots[0].X + 100, slots[0].Y + 100, 200, 200);
                string background = "./test-shots/art_in_hole.png";
                using (Mat made = Cv2.ImRead("./backgrounds/Basic/6422/Horizontal/basic_01.png", ImreadModes.Unchanged))
                {
                    // Scalar(0, 0, 255, 255) is opaque red in BGRA order. It is written to PNG so
                    // that its alpha survives.
                    made[ToRect(art)].SetTo(new Scalar(0, 0, 255, 255));
                    made.ImWrite(background);
                }
                Mat bare = Cv2.ImRead(background, ImreadModes.Unchanged);

                frmSelect select = OpenSelect(kiosk, 1, 'h', background, shots);
                // The six shots are offered as thumbnails.
                PictureBox[] thumbnails = Boxes(select, 2, 7);
                for (int i = 0; i < 6; i++)
                {
                    Bitmap thumbnail = (Bitmap)kiosk.Ui(() => thumbnails[i].Image);
                    // The thumbnail centre maps to the shot's centre (x 300 of 600). That lies
                    // away from the white bar at x 200 to 215, so the pixel is the plain shot
                    // colour.
                    Assert.Equal(ShotColor(i).ToArgb(), thumbnail.GetPixel(thumbnail.Width / 2, thumbnail.Height / 2).ToArgb());
                }

                // The date is drawn at the bottom right, and nothing else differs from the
                // background.
                Rectangle date = new Rectangle(3350 - 10, 2420 - 60, 3688 - 3340, 75);
                Mat changed = kiosk.Ui(() => Differences(frmSelect.frameOrigin, bare));
                Assert.True(Cv2.CountNonZero(changed[ToRect(date)]) > 500, "no date");
                // The changed count equals the count in the date rectangle, so the date is the
                // only difference from the background file.
                Assert.Equal(Cv2.CountNonZero(changed), Cv2.CountNonZero(changed[ToRect(date)]));

                // pictureBox3 is shot 1 and pictureBox6 is shot 4. In layout 1 each pick fills one
                // slot, so positions 2 and 3 stay at -1.
                kiosk.Tap(select, "pictureBox3");
                kiosk.Tap(select, "pictureBox6");
                Assert.Equal(new[] { 1, 4, -1, -1 }, kiosk.Main.ArrSelectedIndex);
                Assert.Equal(Bgra(ShotColor(1)), Pixel(kiosk, Centre(slots[0])));
                Assert.Equal(Bgra(ShotColor(4)), Pixel(kiosk, Centre(slots[1])));
                // The opaque art stays on top of the shot composed under it.
                Assert.Equal(new Vec4b(0, 0, 255, 255), Pixel(kiosk, Centre(art)));
                Assert.Equal(0, Pixel(kiosk, Centre(slots[2])).Item3);
                // Around the holes the background is untouched.
                Point between = new Point(slots[1].X - 20, slots[1].Y + 300);
                Assert.Equal(bare.At<Vec4b>(between.Y, between.X), Pixel(kiosk, between));
                // The screen shows what was composed.
                Bitmap shown = (Bitmap)kiosk.Ui(() => Kiosk.Field<PictureBox>(select, "pictureBox1").Image);
                // The preview is read at full frame coordinates, so the shown image has the
                // frame's size.
                Assert.Equal(ShotColor(4).ToArgb(), shown.GetPixel(Centre(slots[1]).X, Centre(slots[1]).Y).ToArgb());
            }
        }

        [Fact]
        public void ForwardFromTheSelectScreenOnlyOnceEverySlotIsFilled()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                string[] shots = MakeShots();
                // Layout 0 has eight slots: a pick fills two of them, so four picks fill it.
                frmSelect select = OpenSelect(kiosk, 0, 'v', Directory.GetFiles("./backgrounds/Basic/6242/Vertical")[0], shots);
                Rectangle[] slots = Slots(0, 'v');
                for (int pick = 0; pick < 4; pick++)
                {
                    // Forward is tried before each pick and must leave the same select screen up.
                    kiosk.Tap(select, "picForward");
                    Assert.Equal(frmMain.PHOTO_STATE.STATE_SELECT, kiosk.Main.PhotoState);
                    Assert.Same(select, kiosk.Screen<frmSelect>());

                    // Picks go in reverse: pictureBox(7 - p) is shot 5 - p, and it fills slots 2p
                    // and 2p+1.
                    kiosk.Tap(select, "pictureBox" + (7 - pick));
                    Assert.Equal(Bgra(ShotColor(5 - pick)), Pixel(kiosk, Centre(slots[pick * 2])));
                    Assert.Equal(Bgra(ShotColor(5 - pick)), Pixel(kiosk, Centre(slots[pick * 2 + 1])));
                    // The next slot pair is still empty after each pick except the last, which has
                    // no next pair.
                    if (pick < 3)
                    {
                        Assert.Equal(0, Pixel(kiosk, Centre(slots[pick * 2 + 2])).Item3);
                    }
                }
                kiosk.Tap(select, "picForward");
                kiosk.Screen<frmFilter>();
            }
        }

        [Fact]
        public void TappingAFilledSlotRemovesThatShotInEveryLayout()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                string[] shots = MakeShots();
                for (int frame = 0; frame < 4; frame++)
                {
                    foreach (char direction in new[] { 'v', 'h' })
                    {
                        string where = FramePaths[frame] + "/" + Orientation(direction);
                        frmSelect select = OpenSelect(kiosk, frame, direction, Directory.GetFiles("./backgrounds/Basic/" + where)[0], shots);
                        Rectangle[] slots = Slots(frame, direction);
                        // In layout 0 a pick fills two slots, and a tap on either removes it.
                        int perPick = frame == 0 ? 2 : 1;
                        for (int slot = 0; slot < slots.Length; slot++)
                        {
                            // For example, layout 0 slot 5 gives pick 2, while in the other
                            // layouts pick equals slot.
                            int pick = slot / perPick;
                            // Only this pick is in: the picks before it are taken out again once it
                            // has gone to its slot, so removing it composes nothing else.
                            kiosk.Ui(() =>
                            {
                                for (int i = 0; i < pick; i++)
                                {
                                    kiosk.Main.ArrSelectedIndex[i] = 0;
                                }
                            });
                            // pictureBox(2 + pick) is shot index pick.
                            kiosk.Tap(select, "pictureBox" + (2 + pick));
                            kiosk.Ui(() =>
                            {
                                for (int i = 0; i < pick; i++)
                                {
                                    // The earlier positions return to -1, so position pick is the
                                    // only one filled before the tap on the preview.
                                    kiosk.Main.ArrSelectedIndex[i] = -1;
                                }
                            });
                            Assert.Equal(pick, kiosk.Main.ArrSelectedIndex[pick]);
                            Assert.Equal(Bgra(ShotColor(pick)), Pixel(kiosk, Centre(slots[slot])));

                            TapPreview(kiosk, select, slots, slot);
                            // Removing the only pick leaves every position at -1. The message
                            // lists the array when this fails.
                            Assert.True(kiosk.Main.ArrSelectedIndex.All(i => i == -1), where + " slot " + slot + ": " + string.Join(",", kiosk.Main.ArrSelectedIndex));
                            Assert.All(slots, other => Assert.Equal(0, Pixel(kiosk, Centre(other)).Item3));
                            // The background is back as it was shown at first, date and all.
                            Assert.Equal(0, kiosk.Ui(() => Cv2.CountNonZero(Differences(frmSelect.frame, frmSelect.frameOrigin))));
                        }
                    }
                }

                // The cut layouts have no tap areas: a tap on their preview takes nothing out.
                for (int frame = 4; frame < 6; frame++)
                {
                    frmSelect select = OpenSelect(kiosk, frame, 'h', Directory.GetFiles("./backgrounds/Basic/" + FramePaths[frame - 4] + "/Horizontal")[0], shots);
                    // pictureBox2 puts shot 0 at position 0. It is still there after the preview
                    // tap.
                    kiosk.Tap(select, "pictureBox2");
                    TapPreview(kiosk, select, Slots(frame, 'h'), 0);
                    Assert.Equal(0, kiosk.Main.ArrSelectedIndex[0]);
                }
            }
        }

        [Fact]
        public void FilterScreenShowsTheOriginalAndFiveFilteredVariantsAndPassesTheChosenOneOn()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                string[] shots = MakeShots();
                string background = Directory.GetFiles("./backgrounds/Basic/6422/Horizontal")[0];
                frmSelect select = OpenSelect(kiosk, 1, 'h', background, shots);
                Rectangle[] slots = Slots(1, 'h');
                for (int pick = 0; pick < 4; pick++)
                {
                    kiosk.Tap(select, "pictureBox" + (2 + pick));
                }
                Mat composed = kiosk.Ui(() => frmSelect.frame.Clone());
                kiosk.Tap(select, "picForward");

                frmFilter filter = kiosk.Screen<frmFilter>();
                // The variants are made on a worker, which leaves the previews to the UI thread.
                int uiThread = kiosk.Ui(() => Thread.CurrentThread.ManagedThreadId);
                ConcurrentQueue<int> shownOn = new ConcurrentQueue<int>();
                kiosk.Ui(() => Kiosk.Field<PictureBox>(filter, "picBlur2").Invalidated += (sender, e) => shownOn.Enqueue(Thread.CurrentThread.ManagedThreadId));
                WaitForVariants(kiosk, filter);
                Assert.NotEmpty(shownOn);
                Assert.All(shownOn, thread => Assert.Equal(uiThread, thread));
                Mat[] variants = Kiosk.Field<Mat[]>(filter, "matFrame");
                PictureBox[] previews = new[] { "picOrigin", "picBlackAndWhite", "picBrighter", "picDarker", "picBlur", "picBlur2" }
                    .Select(name => kiosk.Ui(() => Kiosk.Field<PictureBox>(filter, name))).ToArray();
                // This is the bounding rectangle of slots 0 and 3, taken as the area that holds
                // every hole.
                Rectangle holes = Rectangle.Union(slots[0], slots[3]);
                for (int k = 0; k < 6; k++)
                {
                    Mat changed = Differences(variants[k], composed);
                    // The variants differ from the original inside the holes only, in each one.
                    foreach (Rectangle slot in k == 0 ? new Rectangle[0] : slots)
                    {
                        Assert.True(Cv2.CountNonZero(changed[ToRect(slot)]) > 0, "variant " + k);
                    }
                    // For a filtered variant, the total changed count equals the count inside the
                    // holes, so nothing outside them changed.
                    Assert.Equal(k == 0 ? 0 : Cv2.CountNonZero(changed), Cv2.CountNonZero(changed[ToRect(holes)]));
                    // Each preview shows its variant.
                    Bitmap preview = (Bitmap)kiosk.Ui(() => previews[k].Image);
                    Point c = Centre(slots[2]);
                    Vec4b expected = variants[k].At<Vec4b>(c.Y, c.X);
                    Color shown = preview.GetPixel(c.X, c.Y);
                    // Color is RGB while the Mat is BGRA, so R is compared with Item2 and B with
                    // Item0, each within 1.
                    Assert.True(Math.Abs(shown.R - expected.Item2) <= 1 && Math.Abs(shown.G - expected.Item1) <= 1 && Math.Abs(shown.B - expected.Item0) <= 1, "preview " + k);
                }
                for (int slot = 0; slot < 4; slot++)
                {
                    Point c = Centre(slots[slot]);
                    Vec4b original = composed.At<Vec4b>(c.Y, c.X);
                    Vec4b gray = variants[1].At<Vec4b>(c.Y, c.X);
                    Assert.True(gray.Item0 == gray.Item1 && gray.Item1 == gray.Item2, "gray " + gray);
                    Vec4b brighter = variants[2].At<Vec4b>(c.Y, c.X), darker = variants[3].At<Vec4b>(c.Y, c.X);
                    // Brighter adds 20 to each channel and darker subtracts 20, with no clipping.
                    // The shot colours of picks 0 to 3 range from 40 to 200, so the results stay
                    // from 20 to 220.
                    Assert.Equal(new[] { original.Item0 + 20, original.Item1 + 20, original.Item2 + 20 }, new int[] { brighter.Item0, brighter.Item1, brighter.Item2 });
                    Assert.Equal(new[] { original.Item0 - 20, original.Item1 - 20, original.Item2 - 20 }, new int[] { darker.Item0, darker.Item1, darker.Item2 });
                }

                kiosk.Tap(filter, "picDarker");
                // The big picture shares the darker preview's Image object.
                Assert.Same(kiosk.Ui(() => previews[3].Image), kiosk.Ui(() => Kiosk.Field<PictureBox>(filter, "picSelectedPicture").Image));
                kiosk.Tap(filter, "btnForward");
                // Forward on the filter screen stores the chosen variant in frmSelect.frame.
                Assert.Same(variants[3], frmSelect.frame);
                frmPrint print = kiosk.Screen<frmPrint>();
                Assert.Same(variants[3], kiosk.Ui(() => Kiosk.Field<Mat>(print, "image")));
            }
        }

        // ------------------------------------------------------------------------------------

        /// <summary>The filter screen makes its variants off the UI thread and takes no pick
        /// before they are all made.</summary>
        private static void WaitForVariants(Kiosk kiosk, frmFilter filter)
        {
            // Not btnForward.Enabled: that is set by the continuation after the await, a moment
            // later.
            Kiosk.WaitFor(() => kiosk.Ui(() => Kiosk.Field<bool>(filter, "bCompletedFlag")) ? "" : null, "the filtered variants", 60);
        }

        /// <summary>Whether a photo shows a figure where the figure is opaque.</summary>
        private static bool Carries(string photo, Mat figure)
        {
            // The photo is read as 3-channel colour, so the figure's colour is compared without
            // alpha.
            using (Mat picture = Cv2.ImRead(photo, ImreadModes.Color))
            using (Mat colour = figure.CvtColor(ColorConversionCodes.BGRA2BGR))
            using (Mat opaque = figure.ExtractChannel(3).Threshold(254, 255, ThresholdTypes.Binary))
            using (Mat diff = new Mat())
            {
                Assert.Equal(figure.Size(), picture.Size());
                Cv2.Absdiff(picture, colour, diff);
                // This is the mean absolute difference per channel over the opaque mask. For
                // example, 4 + 5 + 5 = 14 is under 15, so the photo carries the figure.
                Scalar mean = Cv2.Mean(diff, opaque);
                return mean.Val0 + mean.Val1 + mean.Val2 < 15;
            }
        }

        private static Color ShotColor(int i)
        {
            // i = 0 gives (40, 200, 90) and i = 5 gives (190, 75, 190). Each shot has its own
            // colour.
            return Color.FromArgb(40 + 30 * i, 200 - 25 * i, 90 + 20 * i);
        }

        private static Vec4b Bgra(Color c)
        {
            // This reorders the colour into the Mat's BGRA byte order, fully opaque.
            return new Vec4b(c.B, c.G, c.R, 255);
        }

        /// <summary>Six shots as the camera leaves them, each one colour with a white bar off its
        /// centre.</summary>
        private static string[] MakeShots()
        {
            Directory.CreateDirectory("./test-shots");
            string[] files = new string[6];
            for (int i = 0; i < 6; i++)
            {
                files[i] = "./test-shots/shot" + i + ".png";
                // Each shot is 600 by 400, 24-bit, with a white bar at x 200 to 215 over its full
                // height.
                using (Bitmap shot = new Bitmap(600, 400, PixelFormat.Format24bppRgb))
                using (Graphics g = Graphics.FromImage(shot))
                {
                    g.Clear(ShotColor(i));
                    g.FillRectangle(Brushes.White, 200, 0, 16, 400);
                    shot.Save(files[i], ImageFormat.Png);
                }
            }
            return files;
        }

        /// <summary>Where the shooting screen leaves the program: the layout, the background and
        /// six shots, nothing picked yet.</summary>
        private static frmSelect OpenSelect(Kiosk kiosk, int frame, char direction, string background, string[] shots)
        {
            kiosk.Ui(() =>
            {
                kiosk.Main.nSelectedFrame = frame;
                kiosk.Main.chPictureDirection = direction;
                // The subframe direction is set to match the picture direction.
                kiosk.Main.chSubframeDirection = direction;
                kiosk.Main.strBackgroundImgFile = background;
                for (int i = 0; i < kiosk.Main.ArrSelectedIndex.Length; i++)
                {
                    // Every position is cleared, so no pick is in when the select screen opens.
                    kiosk.Main.ArrSelectedIndex[i] = -1;
                }
                // pictureList is static, so the shots are handed over without any shooting screen.
                frmShooting.pictureList = shots;
                kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_SELECT);
            });
            return kiosk.Screen<frmSelect>();
        }

        /// <summary>The slots of a layout on the print, in the order the program fills them.</summary>
        private static Rectangle[] Slots(int frame, char direction)
        {
            // FramesV or FramesH is an array indexed by layout. Each entry holds parallel x and y
            // arrays and a single width and height shared by all its slots.
            JToken layout = JObject.Parse(frmSelect.strFrameInfo)[direction == 'v' ? "FramesV" : "FramesH"][frame];
            int width = (int)layout["width"], height = (int)layout["height"];
            // For example, x [a, b] and y [c, d] give two slots at (a, c) and (b, d).
            return layout["x"].Select((x, i) => new Rectangle((int)x, (int)layout["y"][i], width, height)).ToArray();
        }

        private static Point Centre(Rectangle r)
        {
            // Integer division rounds each half-size down.
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        private static Rect ToRect(Rectangle r)
        {
            return new Rect(r.X, r.Y, r.Width, r.Height);
        }

        private static Vec4b Pixel(Kiosk kiosk, Point p)
        {
            // The pixel is read from the live composed frame on the UI thread.
            return kiosk.Ui(() => frmSelect.frame.At<Vec4b>(p.Y, p.X));
        }

        private static PictureBox[] Boxes(Form screen, int first, int last)
        {
            // Boxes(screen, 2, 7) gives pictureBox2 to pictureBox7, six boxes.
            return Enumerable.Range(first, last - first + 1).Select(i => Kiosk.Field<PictureBox>(screen, "pictureBox" + i)).ToArray();
        }

        /// <summary>Where two pictures differ, in any channel.</summary>
        private static Mat Differences(Mat a, Mat b)
        {
            // The result is single-channel, nonzero where any channel of the two pictures differs,
            // so CountNonZero can be applied to it.
            Mat diff = new Mat();
            Cv2.Absdiff(a, b, diff);
            Mat[] channels = diff.Split();
            Mat any = channels[0];
            for (int i = 1; i < channels.Length; i++)
            {
                // Each channel is ORed into channels[0], which is returned.
                Cv2.BitwiseOr(any, channels[i], any);
            }
            return any;
        }

        /// <summary>A finger on the preview over the middle of a slot, where the slot shows on the
        /// screen.</summary>
        private static void TapPreview(Kiosk kiosk, frmSelect select, Rectangle[] slots, int slot)
        {
            kiosk.Ui(() =>
            {
                PictureBox preview = Kiosk.Field<PictureBox>(select, "pictureBox1");
                // One factor from the widths is used for both axes. For example, a preview 900
                // wide over a frame 3600 wide gives 0.25, so a slot centre at (1000, 800) maps to
                // (250, 200).
                double scale = (double)preview.Width / frmSelect.frame.Width;
                Point c = Centre(slots[slot]);
                // The system cursor is placed over the slot centre, in screen coordinates, before
                // pictureBox1 is tapped.
                Cursor.Position = preview.PointToScreen(new Point((int)(c.X * scale), (int)(c.Y * scale)));
            });
            kiosk.Tap(select, "pictureBox1");
        }

        private static string Orientation(char direction)
        {
            return direction == 'v' ? "Vertical" : "Horizontal";
        }

        private static PictureBox[] Thumbnails(Kiosk kiosk, frmBackground screen)
        {
            // Thumbnails are named picBackground.N. Disposed ones are dropped, and sorting by the
            // numeric N puts .10 after .9.
            return kiosk.Ui(() => Kiosk.Field<Panel>(screen, "panel1").Controls.OfType<PictureBox>()
                .Where(p => p.Name.StartsWith("picBackground.") && !p.IsDisposed)
                .OrderBy(p => int.Parse(p.Name.Split('.')[1])).ToArray());
        }

        /// <summary>The list shows one thumbnail per file, the first one chosen; tapping each one
        /// chooses its file, and with the 2-inch cut on the thumbnail is the cut image paired with
        /// it.</summary>
        private static void AssertListed(Kiosk kiosk, frmBackground screen, string[] files, bool cut)
        {
            PictureBox[] thumbnails = Thumbnails(kiosk, screen);
            Assert.Equal(files.Length, thumbnails.Length);
            // The first file is chosen as soon as the list is shown.
            Assert.Equal(Normal(files[0]), Normal(kiosk.Main.strBackgroundImgFile));

            List<string> chosen = new List<string>();
            foreach (PictureBox thumbnail in thumbnails)
            {
                kiosk.Ui(() => Kiosk.Invoke(thumbnail, "OnClick", EventArgs.Empty));
                string file = kiosk.Main.strBackgroundImgFile;
                chosen.Add(Normal(file));
                // The selected preview shows the same Image object as the clicked thumbnail.
                Assert.Same(thumbnail.Image, kiosk.Ui(() => Kiosk.Field<PictureBox>(screen, "picSelectedBackground").Image));
                string shown = file;
                if (cut)
                {
                    string cutFile = kiosk.Main.strBackgroundCutImgFile;
                    // The cut image sits beside the full one under cutImage, with the same name.
                    string[] parts = Normal(file).Split('/');
                    // For example, "./backgrounds/Basic/6242/Vertical/a.png" splits into six
                    // parts, and at = 3 gives "./backgrounds/Basic/cutImage/6242/Vertical/a.png".
                    int at = parts.Length - 3;
                    Assert.Equal(string.Join("/", parts.Take(at).Concat(new[] { "cutImage" }).Concat(parts.Skip(at))), Normal(cutFile));
                    shown = cutFile;
                }
                else
                {
                    // Without the cut, the cut file is left empty.
                    Assert.Equal("", kiosk.Main.strBackgroundCutImgFile);
                }
                Assert.True(SamePicture(thumbnail.Image, shown), Normal(shown) + " is not the thumbnail");
            }
            // Comparing sorted lists checks that every file was chosen exactly once, whatever the
            // thumbnail order.
            Assert.Equal(files.Select(Normal).OrderBy(f => f), chosen.OrderBy(f => f));
        }

        private static string Normal(string path)
        {
            // Backslashes become forward slashes, so paths from Directory calls compare with the
            // literals.
            return path.Replace('\\', '/');
        }

        private static bool SamePicture(Image image, string file)
        {
            using (Bitmap expected = new Bitmap(file))
            {
                Bitmap actual = (Bitmap)image;
                if (actual.Size != expected.Size)
                {
                    return false;
                }
                // Samples a 9 by 9 grid at tenths of the size, leaving out the edges. For example,
                // width 1000 gives x from 100 to 900.
                for (int i = 1; i < 10; i++)
                {
                    for (int j = 1; j < 10; j++)
                    {
                        int x = expected.Width * i / 10, y = expected.Height * j / 10;
                        // A fully transparent pixel may come back with its colour dropped.
                        Color a = actual.GetPixel(x, y), e = expected.GetPixel(x, y);
                        if (a.ToArgb() != e.ToArgb() && !(a.A == 0 && e.A == 0))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        private static void AssertForwardAsksForABackground(Kiosk kiosk, frmBackground screen)
        {
            // The tap is posted with BeginInvoke, so the message box it opens does not block the
            // test while AnswerMessage reads its text.
            kiosk.Main.BeginInvoke(new Action(() => kiosk.Tap(screen, "btnForward")));
            Assert.Equal("배경을 선택하세요", kiosk.AnswerMessage());
            Assert.Equal(frmMain.PHOTO_STATE.STATE_BACKGROUND, kiosk.Main.PhotoState);
            // The background screen stays up, still the same instance.
            Assert.Same(screen, kiosk.Screen<frmBackground>());
        }
    }
}
