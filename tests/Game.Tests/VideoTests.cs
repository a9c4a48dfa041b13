/*
 * Tests the lesson video player, the video gallery with subtitles and playback controls, and the
 * download lists for lesson packs. The constructor points MainSettings.DEFAULT_PATH at the test's
 * data folder so video paths resolve there, and Dispose puts the earlier value back. Each scene is
 * built with Make, its public fields are wired, then it is activated and advanced with Engine
 * frames or timed runs. The assertions then read what UniversalMediaPlayer reports: Path, Time,
 * IsPlaying, Volume and Position. Video writes empty files under the data folder, which is enough
 * for the gallery to list them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UMP;
using Xunit;

namespace Game.Tests
{
    /// <summary>The lesson video, the video and song gallery with its subtitles and controls, and the lesson packs.</summary>
    public class VideoTests : EngineTest
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the path before the
        /// constructor overwrites it.
        /// </summary>
        readonly string oldPath = MainSettings.Instance.DEFAULT_PATH;

        public VideoTests() { MainSettings.Instance.DEFAULT_PATH = DataDir; }

        /// <summary>
        /// MainSettings.Instance is shared, so the path is restored here for the tests that run
        /// next.
        /// </summary>
        public override void Dispose()
        {
            MainSettings.Instance.DEFAULT_PATH = oldPath;
            base.Dispose();
        }

        /// <summary>
        /// Image plus Button gives a clickable button whose image is its target graphic, which is
        /// the colour read at the stereo check.
        /// </summary>
        static Button Btn(string name, Transform parent) => Make(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();

        /// <summary>
        /// The subtitle Text is a sibling under parent, not a child of the displayer, and player is
        /// the object whose playback time the subtitles follow.
        /// </summary>
        static SubtitleDisplayer Subs(Transform parent, GameObject player)
        {
            var subs = Make("Subs", parent, typeof(SubtitleDisplayer)).GetComponent<SubtitleDisplayer>();
            subs.subsText = Make("SubsText", parent, typeof(Text)).GetComponent<Text>();
            subs.myVideoPlayerPlugin = player;
            return subs;
        }

        /// <summary>
        /// stereo is the path of the 3D video; with an empty path the switch button ends up
        /// inactive. The two frames let the handler start and begin playback.
        /// </summary>
        VideoPlayerHandler LessonVideo(string stereo, out VideoSwitch sw)
        {
            var root = Make("LessonVideo");
            Make("SceneData", root.transform, typeof(SceneData));
            var player = Make("Player", root.transform, typeof(UniversalMediaPlayer));
            var subs = Subs(root.transform, player);
            subs.Subtitle = Resources.Load<TextAsset>("subs/Video/lesson-1");
            var h = Make("Handler", root.transform, typeof(VideoPlayerHandler)).GetComponent<VideoPlayerHandler>();
            h.videoPath = "lesson1/Video1.mp4";
            h.stereoscopicPath = stereo;
            h.videoPlayer = player;
            h.subsText = subs.subsText;
            (h.playButton, h.pauseButton, h.stopButton, h.stereoscopicButton) = (Btn("Play", root.transform), Btn("Pause", root.transform), Btn("Stop", root.transform), Btn("Stereo", root.transform));
            // The switch sits on the stereo button and swaps the play and pause buttons and the
            // projector while it changes files.
            sw = h.stereoscopicButton.gameObject.AddComponent<VideoSwitch>();
            (sw.videoPlayerHandler, sw.subtitleDisplayer, sw.playButton, sw.pauseButton) = (h, subs, h.playButton.gameObject, h.pauseButton.gameObject);
            sw.videoProjector = Make("Projector", root.transform, typeof(RawImage)).GetComponent<RawImage>();
            root.SetActive(true);
            Engine.Frames(2);
            return h;
        }

        [Fact]
        public void LessonVideoPlaysPausesStopsSwitchesAndCompletesTheActivity()
        {
            var h = LessonVideo("lesson1/Video1_3D.mp4", out var sw);
            var ump = h.videoPlayer.GetComponent<UniversalMediaPlayer>();
            // The full path is DEFAULT_PATH, then "/", then videoPath.
            Assert.Equal(DataDir + "/lesson1/Video1.mp4", ump.Path);
            Assert.True(ump.IsPlaying);
            // The text is made non-empty so the test can see Stop clear it.
            h.subsText.text = "x";

            PointerHost.Click(h.pauseButton.gameObject);
            Assert.False(ump.IsPlaying);
            Assert.True(h.playButton.gameObject.activeSelf);
            PointerHost.Click(h.playButton.gameObject);
            Assert.True(ump.IsPlaying);
            Engine.Run(1f);
            PointerHost.Click(h.stopButton.gameObject);
            Assert.Equal(1, ump.Time);
            Assert.False(ump.IsPlaying);
            Assert.Equal("", h.subsText.text);

            PointerHost.Click(h.playButton.gameObject);
            Engine.Run(1f);
            // Clicking the switch after about a second of playback: 0.6 s later the 3D file plays,
            // with Time between 1000 and 1700, so it resumed near the earlier position instead of
            // at zero. The switch is clickable again and the stereo button is grey.
            PointerHost.Click(sw.gameObject);
            Engine.Run(0.6f);
            Assert.Equal(DataDir + "/lesson1/Video1_3D.mp4", ump.Path);
            Assert.InRange(ump.Time, 1000, 1700);
            Assert.True(ump.IsPlaying && sw.GetComponent<Button>().interactable);
            Assert.Equal(new Color32(116, 116, 116, 255), (Color32)h.stereoscopicButton.image.color);

            // Both scenes must be host scenes so the handler can go to LessonMenu when the video
            // ends; running 9 s reaches the end, marks the activity complete and counts one
            // attempt.
            SceneManager.HostScenes.AddRange(new[] { "LessonVideo", "LessonMenu" });
            var data = h.activityData;
            Engine.Run(9f);
            Assert.True(data.isCompleted);
            Assert.Equal(1, data.attempts);
            Assert.Equal("LessonMenu", SceneManager.GetActiveScene().name);

            // Reset clears the scene so the second handler is built alone, this time with no
            // stereo path.
            Engine.Reset();
            LessonVideo("", out sw);
            Assert.False(sw.gameObject.activeSelf);
        }

        /// <summary>
        /// Each thumb is a sprite named after its lesson, for example "lesson-1". The category
        /// button is clicked with "Video" before activation, so only Video files count.
        /// </summary>
        SetThumbs Gallery(out GameObject player, params string[] thumbs)
        {
            var root = Make("Gallery");
            player = Make("Player", root.transform, typeof(UniversalMediaPlayer));
            var vc = Make("Controllers", root.transform, typeof(VideoControllersScript)).GetComponent<VideoControllersScript>();
            vc.videoPlayer = player;
            var subs = Subs(root.transform, player);
            subs.gameObject.AddComponent<startSubs>();
            var prefabRoot = Make("Prefabs");
            var prefab = Make("Thumb", prefabRoot.transform, typeof(Image), typeof(Button), typeof(thumbContainer));
            prefab.GetComponent<thumbContainer>().videoThumb = Make("Image", prefab.transform, typeof(Image)).GetComponent<Image>();
            var st = Make("Thumbs", root.transform, typeof(SetThumbs)).GetComponent<SetThumbs>();
            st.thumbContainer = prefab;
            st.VideoThumbs = thumbs.Select(n => new Sprite { name = n }).ToArray();
            var cat = Make("VideoButton", root.transform, typeof(SetVideoCategory)).GetComponent<SetVideoCategory>();
            cat.currentVideoCategory = "Video";
            cat.Click();
            root.SetActive(true);
            Engine.Frames(2);
            return st;
        }

        void Video(string folder, string file)
        {
            // Creates an empty file at DataDir/folder/file.
            Directory.CreateDirectory(Path.Combine(DataDir, folder));
            File.WriteAllText(Path.Combine(DataDir, folder, file), "");
        }

        [Fact]
        public void GalleryListsTheVideosOnDiskDimsTheOthersAndPlaysTheClickedOne()
        {
            // lesson2 holds only a Song file, so in the Video category lesson-2 is not downloaded:
            // its thumb (child 1) is made non-clickable at alpha 150, and the first downloaded
            // video plays at once.
            Video("lesson1", "Video1.mp4");
            Video("lesson3", "Video3.mp4");
            Video("lesson2", "Song2.mp4");
            var st = Gallery(out var player, "lesson-1", "lesson-2", "lesson-3");
            var ump = player.GetComponent<UniversalMediaPlayer>();
            Assert.Equal(new[] { "lesson-1", "lesson-3" }, st.downloadedVideos);
            var dimmed = st.transform.GetChild(1);
            Assert.False(dimmed.GetComponent<Button>().interactable);
            Assert.Equal(new Color32(255, 255, 255, 150), (Color32)dimmed.GetComponent<thumbContainer>().videoThumb.color);
            Assert.Equal(DataDir + "/lesson1/Video1.mp4", ump.Path);
            Assert.True(ump.IsPlaying);

            // Clicking lesson-3 (child 2) sets currentPlayingVideoNumber to 1, its index in
            // downloadedVideos rather than among the thumbs. The path changes one frame later.
            PointerHost.Click(st.transform.GetChild(2).gameObject);
            Assert.Equal(1, st.currentPlayingVideoNumber);
            Engine.Frame();
            Assert.Equal(DataDir + "/lesson3/Video3.mp4", ump.Path);
            Assert.True(ump.IsPlaying);
        }

        [Fact]
        public void SubtitlesFollowThePlaybackTimeFromTheResourcesFileAndTheSwitchHidesThem()
        {
            // Subtitles come from the resources file and follow playback: a line at 1 s, nothing
            // at 2.5 s, and a two-line subtitle at 4 s.
            Video("lesson1", "Video1.mp4");
            Gallery(out var player, "lesson-1");
            var text = SubtitleDisplayer.Instance.subsText;
            Engine.Run(1f);
            Assert.Equal("Hello! My name is Ben.", text.text.Trim());
            Engine.Run(1.5f);
            Assert.Equal("", text.text);
            Engine.Run(1.5f);
            Assert.Equal("This is my school.\nWelcome!", text.text.Trim());

            var back = Make("SubsBack", text.transform);
            var sw = Btn("SubsSwitch", text.transform.parent).gameObject.AddComponent<SubsSwitch>();
            (sw.subsText, sw.subsBack) = (text, back);
            // After a frame the subtitle switch starts with the text and its backing hidden, and
            // each click toggles them.
            Engine.Frame();
            Assert.False(text.enabled || back.activeSelf);
            PointerHost.Click(sw.gameObject);
            Assert.True(text.enabled && back.activeSelf);
            PointerHost.Click(sw.gameObject);
            Assert.False(text.enabled);
        }

        [Fact]
        public void PlaybackControlsSwapSeekFollowTheVolumeAndHideTheBars()
        {
            Video("lesson1", "Video1.mp4");
            var root = Gallery(out var player, "lesson-1").transform.parent;
            var ump = player.GetComponent<UniversalMediaPlayer>();
            var text = SubtitleDisplayer.Instance.subsText;
            var play = Btn("PlayBtn", root).gameObject.AddComponent<playVideoScript>();
            var pause = Btn("PauseBtn", root).gameObject.AddComponent<pauseVideoScript>();
            (play.myVideoPlayer, play.pauseBtn, pause.myVideoPlayer, pause.playBtn) = (player, pause.GetComponent<Button>(), player, play.GetComponent<Button>());
            play.gameObject.SetActive(false);
            var slider = Make("Slider", root, typeof(Slider), typeof(OnSliderChangePosition)).GetComponent<Slider>();
            var progress = Make("Progress", root, typeof(ProgressHandler)).GetComponent<ProgressHandler>();
            (progress.videoPlayer, progress.mySlider) = (player, slider);
            int seeks = 0;   // the slider's change seeks, as the scene may bind it
            slider.onValueChanged.AddListener(v => { seeks++; progress.OnSliderValueChange(); });
            var volume = Make("Audio", root, typeof(AudioSource), typeof(UpdateVideoVolume));
            volume.GetComponent<UpdateVideoVolume>().uvp = ump;
            volume.GetComponent<AudioSource>().volume = 0.4f;
            var bars = Make("Bars", root, typeof(PlayerBarController)).GetComponent<PlayerBarController>();
            (bars.topBar, bars.controlBarVideoPlayer) = (Make("Top", root), Make("Control", root));
            Engine.Run(1f);
            // The AudioSource volume of 0.4 shows on the player as 40. The slider tracks Position,
            // and the listener's count of 0 shows that following playback fires no change event.
            Assert.Equal(40f, ump.Volume);
            Assert.Equal(ump.Position, slider.value);
            Assert.Equal(0, seeks);   // following playback seeks nothing

            // Pause hides the pause button and Play swaps it back. The subtitle shown after the
            // pause matches playback time, not wall time.
            PointerHost.Click(pause.gameObject);
            Assert.False(ump.IsPlaying || pause.gameObject.activeSelf);
            Engine.Run(1f);
            PointerHost.Click(play.gameObject);
            Assert.True(ump.IsPlaying && pause.gameObject.activeSelf && !play.gameObject.activeSelf);
            Engine.Run(2.5f);
            Assert.Equal("This is my school.\nWelcome!", text.text.Trim());

            // Setting the slider to 0.75 and pressing on it seeks the player to Time 7500, and the
            // subtitle at the new time is empty one frame later.
            slider.value = 0.75f;
            PointerHost.Down(slider.gameObject);
            Assert.Equal(7500, ump.Time);
            Engine.Frame();
            Assert.Equal("", text.text);

            Engine.Run(2f);   // the bars hid 3 s after their start
            Assert.Equal(680f, bars.topBar.transform.localPosition.y, 1);
            // A click brings the bars back within 1.6 s, with the top bar at 456 and the control
            // bar at 0. In full screen the next click hides the control bar down to −680.
            PointerHost.Click(bars.gameObject);
            Engine.Run(1.6f);
            Assert.Equal(456f, bars.topBar.transform.localPosition.y, 1);
            Assert.Equal(0f, bars.controlBarVideoPlayer.transform.localPosition.y);
            VideoControllersScript.Instance.isFullScreen = true;
            PointerHost.Click(bars.gameObject);
            Engine.Run(1.6f);
            Assert.Equal(-680f, bars.controlBarVideoPlayer.transform.localPosition.y, 1);
        }

        [Fact]
        public void LessonPacksCountAsDownloadedWhenTheirFolderExistsAndJoinTheAllLists()
        {
            // lesson2.zip counts as downloaded only because its folder exists, while lesson1.zip
            // is marked downloaded but has no folder and reads false. Only lesson2.zip ends up
            // stored in PlayerPrefs, with "true" in its value; lesson1.zip and xmas1.zip have no
            // key.
            Directory.CreateDirectory(Path.Combine(DataDir, "lesson2"));
            lib.Storage.Instance.SaveData("lesson1.zip", new DLC { fileName = "lesson1.zip", isDownloaded = true });
            var root = Make("Packs");
            var all = Make("DownloadAll", root.transform, typeof(DownloadAllLessons)).GetComponent<DownloadAllLessons>();
            var del = Make("DeleteAll", root.transform, typeof(DeleteAllLessons)).GetComponent<DeleteAllLessons>();
            var xmas = Make("Xmas", root.transform, typeof(XmasDownloader)).GetComponent<XmasDownloader>();
            var welcome = Make("Welcome", root.transform, typeof(WelcomeDownloader)).GetComponent<WelcomeDownloader>();
            welcome.files.AddRange(new[] { new DLC { fileName = "lesson1.zip", isDownloaded = true }, new DLC { fileName = "lesson2.zip" } });
            xmas.files.Add(new DLC { fileName = "xmas1.zip" });
            root.SetActive(true);
            Engine.Frame();

            Assert.Equal(new[] { false, true }, welcome.files.Select(f => f.isDownloaded));
            Assert.False(PlayerPrefs.HasKey("lesson1.zip") || PlayerPrefs.HasKey("xmas1.zip"));
            Assert.Contains("true", PlayerPrefs.GetString("lesson2.zip"));
            // The download-all list is the welcome files followed by the Xmas files, and the
            // delete-all list holds the same entries.
            Assert.Equal(new[] { "lesson2.zip", "lesson1.zip", "xmas1.zip" }, all.files.Select(f => f.fileName));
            Assert.Equal(all.files, del.files);
        }
    }
}
