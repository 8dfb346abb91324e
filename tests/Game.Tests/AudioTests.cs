/*
 * Tests for the audio components. Each test clears the world with Driver.Reset, builds its
 * objects, then moves time forward with Driver.RunFrames or Driver.RunSeconds and checks the
 * AudioSources those components drive. Clip and source builders come from WorldTests, and
 * AudioFXChannels lays out the named channel objects that AudioFX plays on. Several tests first
 * set static flags such as DialogUI.ended, Actors.enemies or EnemySpeech.isActive, so each one
 * starts from a known state before its components start.
 */
using UnityEngine;
using Xunit;

public class AudioTests
{
	static AudioClip Clip(string name, float seconds) { return WorldTests.Clip(name, seconds); }

	/// <summary>
	/// Makes a source with no clip on a new object with the given name, for a component to fill in
	/// when it plays.
	/// </summary>
	static AudioSource Channel(string name) { return WorldTests.Source(new GameObject(name), null, 1); }

	/// <summary>
	/// Builds ten channels named AFX Channel 1 to 10 and a Boss channel. Only the ten numbered ones
	/// are returned, so ch[0] is the first channel a sound should land on.
	/// </summary>
	static AudioSource[] AudioFXChannels()
	{
		AudioSource[] ch = new AudioSource[10];
		for (int i = 0; i < 10; i++) ch[i] = Channel("AFX Channel " + (i + 1));
		Channel("AFX Channel Boss");
		return ch;
	}

	[Fact]
	public void J102_AudioFXPlaysOnTheNextChannelAndHitsByStyle()
	{
		Driver.Reset();
		AudioSource[] ch = AudioFXChannels();
		AudioFX fx = (AudioFX)new GameObject("AudioFX").AddComponent(typeof(AudioFX));
		fx.masterAudioVolume = 0.5f;
		// All three blade clips are the same, so the later clip-name check holds whichever one
		// HitPlay picks.
		fx.audioGroups.blade.clip1 = fx.audioGroups.blade.clip2 = fx.audioGroups.blade.clip3 = Clip("Slash", 1);
		GlobalAudioSFX sfx = (GlobalAudioSFX)new GameObject("Global SFX").AddComponent(typeof(GlobalAudioSFX));
		sfx.bladeHit1 = sfx.bladeHit2 = sfx.bladeHit3 = Clip("Blade Hit", 1);
		// One frame lets AudioFX and GlobalAudioSFX start and find their channels before the
		// static Play calls reach them.
		Driver.RunFrames(1);
		AudioFX.Play(Clip("Crate", 1), 0.8f, 1.2f, new Vector3(1, 2, 3));
		AudioFX.HitPlay(HIT_STYLE.BLADE, Vector3.zero);
		Assert.True(ch[0].isPlaying && ch[1].isPlaying);
		Assert.Equal("Crate", ch[0].clip.name);
		// 0.4 is the requested volume 0.8 scaled by masterAudioVolume 0.5.
		Assert.Equal(0.4f, ch[0].volume, 3);
		Assert.Equal(new Vector3(1, 2, 3), ch[0].transform.position);
		// The blade hit went to the second channel because the crate sound already holds the
		// first.
		Assert.Equal("Slash", ch[1].clip.name);
		GlobalAudioSFX.HitPlay(HIT_STYLE.BLADE, false);
		Assert.True(sfx.audio.isPlaying);
		Assert.Equal("Blade Hit", sfx.audio.clip.name);
		Assert.Contains(Driver.log, l => l.StartsWith("Play Blade: "));
	}

	[Fact]
	public void J103_EnemySpeechPlaysLoadedLinesOnFreeChannelsAndTimesATaunt()
	{
		Driver.Reset();
		// Cleared first, so the later check shows that this test's instance set the flag.
		EnemySpeech.isActive = false;
		Driver.Register("Audio/Raider/Taunt", Clip("Taunt", 1));
		AudioSource[] ch = { Channel("ES Channel 1"), Channel("ES Channel 2"), Channel("ES Channel 3") };
		EnemySpeech es = (EnemySpeech)new GameObject("Enemy Speech").AddComponent(typeof(EnemySpeech));
		// Fifteen frames give the speech object time to find its three ES channels.
		Driver.RunFrames(15);
		Assert.True(EnemySpeech.isActive);	// set once its channels are found
		EnemySpeech.Play("Audio/Raider/Taunt", 0.7f, 1.1f);
		EnemySpeech.Play("Audio/Raider/Taunt", 0.7f, 1.1f);
		// Two plays take the first two free channels and leave the third idle.
		Assert.True(ch[0].isPlaying && ch[1].isPlaying && !ch[2].isPlaying);
		Assert.Equal("Taunt", ch[1].clip.name);
		Assert.Equal(0.7f, ch[1].volume);
		es.Taunt(1);
		Assert.True(EnemySpeech.isTaunting);
		// The taunt is expected to be over once 1.1 seconds have passed.
		Driver.RunSeconds(1.1f);
		Assert.False(EnemySpeech.isTaunting);
	}

	[Fact]
	public void J104_NewSoundtrackCrossfadesAtTheUsersVolumeAndStopAllMusicFadesBoth()
	{
		Driver.Reset();
		// The asserted track volume 0.4 is this user maximum 0.5 times maxMusicLevel 0.8.
		PlayerPrefs.SetFloat("USER_MAX_VOLUME", 0.5f);
		GameObject music = new GameObject("Soundtrack");
		// The object stays inactive while the component is added, so Unity holds back its Awake
		// until both tracks are assigned.
		music.SetActive(false);
		Soundtrack st = (Soundtrack)music.AddComponent(typeof(Soundtrack));
		st.trackA = WorldTests.Source(WorldTests.Child(music, "Track A"), null, 1);
		st.trackB = WorldTests.Source(WorldTests.Child(music, "Track B"), null, 1);
		music.SetActive(true);
		AudioSource env = WorldTests.Source(WorldTests.Child(new GameObject("Audio"), "Environment"), Clip("Wind", 10), 1);
		PlayNewSoundtrack p = (PlayNewSoundtrack)new GameObject("Music Trigger").AddComponent(typeof(PlayNewSoundtrack));
		p.clipToPlay = Clip("Theme", 30);
		p.replaceEnvironmentAudio = Clip("Rain", 10);
		p.maxMusicLevel = 0.8f;
		Driver.RunSeconds(1.5f);
		Assert.True(env.isPlaying);
		Assert.Equal("Rain", env.clip.name);
		// Unity's overloaded equality makes a destroyed component compare equal to null. This
		// shows the trigger removed itself after it swapped the environment clip and started the
		// theme.
		Assert.True(p == null);
		Assert.True(st.trackA.isPlaying);
		Assert.Equal("Theme", st.trackA.clip.name);
		Assert.Equal(0.4f, st.trackA.volume, 3);
		Assert.False(Soundtrack.fading);
		// A second clip crossfades onto trackB at the same user-scaled level, and trackA stops.
		st.Play(Clip("Battle", 30), 1);
		Driver.RunSeconds(2.5f);
		Assert.Equal("Battle", st.trackB.clip.name);
		Assert.Equal(0.4f, st.trackB.volume, 3);
		Assert.False(st.trackA.isPlaying);
		// StopAllMusic is sent as a message and fades out whichever track is playing.
		music.SendMessage("StopAllMusic");
		Driver.RunSeconds(1.5f);
		Assert.False(st.trackB.isPlaying);
	}

	[Fact]
	public void J105_OldSoundTrackPlaysIdleBattleThenDialogMusicAndTheForcedCustomTrackWins()
	{
		Driver.Reset();
		// With no dialog and no enemies, the manager should pick idle music.
		DialogUI.ended = true;
		Actors.enemies = new Transform[0];
		PlayerPrefs.SetFloat("SETTINGS_MUSIC", 0.5f);
		GameObject go = new GameObject("SoundTrack Manager");
		// Inactive for the same reason as the soundtrack: every source and path is set before the
		// manager wakes.
		go.SetActive(false);
		OldSoundTrack ost = (OldSoundTrack)go.AddComponent(typeof(OldSoundTrack));
		string[] names = { "Idle", "Battle", "Dialog", "Custom" };
		AudioSource[] s = new AudioSource[4];
		for (int i = 0; i < 4; i++)
		{
			// Each clip is registered under the path the manager is given, so it loads the clips
			// by path.
			Driver.Register("Audio/Music/" + names[i], Clip(names[i], 60));
			s[i] = WorldTests.Source(WorldTests.Child(go, names[i]), null, 1);
		}
		ost.idleMusic = s[0]; ost.battleMusic = s[1]; ost.dialogMusic = s[2]; ost.customMusic = s[3];
		ost.idleMusicPath = "Audio/Music/Idle"; ost.battleMusicPath = "Audio/Music/Battle";
		ost.dialogMusicPath = "Audio/Music/Dialog"; ost.customMusicPath = "Audio/Music/Custom";
		go.SetActive(true);
		Driver.RunSeconds(2.5f);
		Assert.True(s[0].isPlaying);
		Assert.Equal("Idle", s[0].clip.name);
		Assert.InRange(s[0].volume, 0.3f, 0.31f);
		// One enemy present is enough to switch from idle to battle music.
		Actors.enemies = new[] { new GameObject("Raider").transform };
		Driver.RunSeconds(2);
		Assert.False(s[0].isPlaying);
		Assert.True(s[1].isPlaying);
		DialogUI.ended = false;
		Driver.RunSeconds(2);
		// The flag goes back to true before the checks, so the dialog music the checks expect is
		// the one started during those two seconds.
		DialogUI.ended = true;
		Assert.False(s[1].isPlaying);
		Assert.True(s[2].isPlaying);
		// Forcing custom music wins while an enemy is still listed, so battle music stays stopped.
		OldSoundTrack.ToggleCustomMusic(true);
		Driver.RunSeconds(2);
		Actors.enemies = new Transform[0];
		Assert.False(s[1].isPlaying);
		Assert.True(s[3].isPlaying);
		Assert.InRange(s[3].volume, 0.3f, 0.31f);
	}

	[Fact]
	public void J106_AnnouncementsPlayInTurnAndDuckDuringADialog()
	{
		Driver.Reset();
		DialogUI.ended = true;
		// Neither a mini dialog nor a tutorial popup is active, so nothing should hold back or
		// duck the announcements.
		MiniDialogUI.playingAudio = false;
		TutorialPopup.current = null;
		GameObject go = new GameObject("PA System");
		go.SetActive(false);
		AudioSource a = WorldTests.Source(go, null, 1);
		AudioAnnouncements aa = (AudioAnnouncements)go.AddComponent(typeof(AudioAnnouncements));
		aa.clips = new[] { Clip("Curfew", 0.5f), Clip("Rations", 0.5f) };
		aa.maxVolume = 0.8f;
		go.SetActive(true);
		// Each clip lasts 0.5 seconds, so the first is loaded by now and the second is playing a
		// second later.
		Driver.RunSeconds(0.5f);
		Assert.Equal("Curfew", a.clip.name);
		Driver.RunSeconds(1);
		Assert.True(a.isPlaying);
		Assert.Equal("Rations", a.clip.name);
		// Outside a dialog the announcement plays at maxVolume.
		Assert.Equal(0.8f, a.volume, 3);
		// A dialog ducks the volume to 0, and the sequence has wrapped back to the first clip.
		DialogUI.ended = false;
		Driver.RunSeconds(1);
		DialogUI.ended = true;
		Assert.Equal(0, a.volume, 3);
		Assert.Equal("Curfew", a.clip.name);
	}

	[Fact]
	public void J107_ListenerFollowsThePlayerFoundLaterThenItsTarget()
	{
		Driver.Reset();
		GameObject l = new GameObject("Audio Listener");
		l.AddComponent(typeof(AudioListener));
		AudioListenerManager m = (AudioListenerManager)l.AddComponent(typeof(AudioListenerManager));
		// The first frame runs with no Player, so the manager must find it on a later frame.
		Driver.RunFrames(1);
		GameObject player = new GameObject("Player");
		player.transform.position = new Vector3(3, 0, 1);
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		Driver.RunFrames(1);
		Assert.Equal(player.transform.position, l.transform.position);
		Assert.True(l.transform.rotation == player.transform.rotation);
		Assert.Same(player.transform, AudioListenerManager.currentlyFollowing);
		// Setting theTarget takes over from the player, and the static currentlyFollowing reports
		// the change.
		m.theTarget = new GameObject("Truck Camera").transform;
		m.theTarget.position = new Vector3(10, 2, 0);
		Driver.RunFrames(1);
		Assert.Equal(m.theTarget.position, l.transform.position);
		Assert.Same(m.theTarget, AudioListenerManager.currentlyFollowing);
	}

	[Fact]
	public void J108_LimbHittingAWallPlaysAnImpactThroughAudioFXAndIsRemovedWithoutCorpses()
	{
		Driver.Reset();
		// Corpses are on so the arm's collider stays for the impact. They are switched off later
		// to show removal.
		Engine.options.rigidbodyCorpses = true;
		AudioSource[] ch = AudioFXChannels();
		new GameObject("AudioFX").AddComponent(typeof(AudioFX));
		GameObject wall = new GameObject("Wall");
		wall.layer = 21;
		wall.transform.position = new Vector3(2, 0, 0);
		wall.AddComponent(typeof(BoxCollider));
		GameObject arm = new GameObject("Arm");
		arm.SetActive(false);
		Rigidbody rb = (Rigidbody)arm.AddComponent(typeof(Rigidbody));
		// Without gravity the arm moves straight along x at 3 units per second toward the wall.
		rb.useGravity = false;
		arm.AddComponent(typeof(BoxCollider));
		RigidbodyAudioCollider rac = (RigidbodyAudioCollider)arm.AddComponent(typeof(RigidbodyAudioCollider));
		rac.clips = new[] { Clip("Thud", 1) };
		rac.volume = 0.5f;
		arm.SetActive(true);
		rb.velocity = new Vector3(3, 0, 0);
		Driver.RunSeconds(0.5f);
		Assert.True(ch[0].isPlaying);
		Assert.Equal("Thud", ch[0].clip.name);
		Assert.Equal(0.5f, ch[0].volume);
		// The wall's unit box centred at x 2 has its face at 1.5. The arm's unit box touches it
		// when the arm's centre reaches x 1, which is where the impact sound is placed.
		Assert.InRange(ch[0].transform.position.x, 1, 1.1f);
		// With corpses off, a new collider is expected to remove itself and its AudioSource within
		// two frames. The static option is set back to true afterwards.
		Engine.options.rigidbodyCorpses = false;
		GameObject leg = new GameObject("Leg");
		leg.AddComponent(typeof(AudioSource));
		leg.AddComponent(typeof(RigidbodyAudioCollider));
		Driver.RunFrames(2);
		Engine.options.rigidbodyCorpses = true;
		Assert.True(leg.GetComponent(typeof(RigidbodyAudioCollider)) == null && leg.audio == null);
	}
}
