/*
 * Exercises level components by building each one's objects by hand on a fresh launch, stepping
 * frames of a set length and checking positions, angles, loaded scenes or destroyed objects.
 * Timing checks lean on GameTest.Frames, whose default step is 0.25 s, so the speeds and delays
 * below are traced in those steps. Destroyed components are checked with ==, which the engine's
 * Object overloads to treat a destroyed object as null, so Assert.Null would not see them.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    private static AudioSource Source(AudioClip clip)
    {
        AudioSource source = Add<AudioSource>("Music");
        source.clip = clip;
        return source;
    }

    /// <summary>
    /// Each clip holds seconds × 100 one-channel samples at 100 Hz, so Clip("a", 1) is 100 samples
    /// lasting one second.
    /// </summary>
    private static AudioClip Clip(string name, int seconds) => AudioClip.Create(name, seconds * 100, 1, 100, false);

    [Fact]
    public void TheFirstMusicSurvivesLoadsAndPlaysACopyDestroysItself()
    {
        // The first Music starts its source within a frame, and Pause and Play then act on that
        // same source.
        Music music = Source(Clip("theme", 60)).gameObject.AddComponent<Music>();
        Frames(1);
        AudioSource source = music.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        music.Pause();
        Assert.False(source.isPlaying);
        music.Play();
        // A second Music, on another object with the same clip, destroys itself within a frame.
        // The first outlasts the scene load and is still playing afterwards.
        Music copy = Source(Clip("theme", 60)).gameObject.AddComponent<Music>();
        Frames(1);
        Assert.True(copy == null);
        SceneManager.LoadScene("Level");
        Frames(1);
        Assert.False(music == null);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void MusicBgPlaysItsClipsInTurnAndWraps()
    {
        AudioClip[] clips = { Clip("a", 1), Clip("b", 1), Clip("c", 1) };
        AudioSource source = Add<AudioSource>();
        // Only the first MusicBg gets clips. The second, on its own source, is expected to destroy
        // itself as a copy.
        source.gameObject.AddComponent<MusicBg>().musicbg = clips;
        MusicBg copy = Add<AudioSource>().gameObject.AddComponent<MusicBg>();
        List<AudioClip> played = new List<AudioClip>();
        // 40 frames of 0.25 s give 10 s of play over one-second clips. A clip is recorded only
        // when it differs from the last one recorded, so each entry marks a switch.
        for (int frame = 0; frame < 40; frame++)
        {
            Frames(1);
            if (source.clip != null && source.clip != played.LastOrDefault()) played.Add(source.clip);
        }
        Assert.True(copy == null);
        Assert.True(played.Count >= 6);
        for (int i = 1; i < played.Count; i++)
        {
            // Each clip must be the array successor of the one before, so c must be followed by a.
            // With six or more entries the list wraps at least once.
            Assert.Same(clips[(System.Array.IndexOf(clips, played[i - 1]) + 1) % 3], played[i]);
        }
    }

    [Fact]
    public void MovingObjectGoesBackToItsFirstPointAfterTheLast()
    {
        // At speed 2 and 0.25 s frames the mover covers 0.5 per frame from the origin. x is 0.5
        // after one frame, it reaches A (1, 0) on the second, and it reaches B (1, 1) after two
        // more, by which time pointSelection is back at 0.
        MovingObject mover = Add<MovingObject>();
        mover.movingObject = mover.gameObject;
        mover.moveSpeed = 2;
        mover.points = new[] { new GameObject("A").transform, new GameObject("B").transform };
        mover.points[0].position = new Vector3(1, 0, 0);
        mover.points[1].position = new Vector3(1, 1, 0);
        Frames(1);
        Assert.Equal(0.5f, mover.transform.position.x);
        Frames(3);
        Assert.Equal((1f, 1f, 0), (mover.transform.position.x, mover.transform.position.y, mover.pointSelection));
        // One frame after reaching B it is heading back to A, halfway down at y 0.5.
        Frames(1);
        Assert.Equal(0.5f, mover.transform.position.y);
    }

    [Fact]
    public void SawAndTimberTurnAndTimberStandsStillWhilePaused()
    {
        // Over four one-second frames the saw's body turns 100 × 4 = 400 degrees, unwrapped, and
        // the timber turns 90 × 4 = 360.
        Add<Rigidbody2D>().gameObject.AddComponent<SawRotation>().rotationSpeed = 100;
        Timber timber = Add<Timber>();
        timber.rotationSpeed = 90;
        PlayerTests.Player();
        PauseMenu pause = Add<PauseMenu>();
        pause.pauseMenuCanvas = new GameObject("Canvas");
        Frames(4, 1);
        Assert.Equal(400, Object.FindObjectOfType<SawRotation>().GetComponent<Rigidbody2D>().rotation);
        Assert.Equal(360, timber.transform.eulerAngles.z);
        // Setting isPaused directly, without the Pause button, holds the timber still through a
        // further second.
        pause.isPaused = true;
        Frames(1, 1);
        Assert.Equal(360, timber.transform.eulerAngles.z);
    }

    [Fact]
    public void SpikesKillOnlyThePlayer()
    {
        Animator anim = Add<Animator>();
        anim.gameObject.AddComponent<SpikesPlatform>();
        Frames(1);
        // The two colliders differ only in their object's name, and only the one named Player
        // starts the kill animation.
        anim.gameObject.SendMessage("OnTriggerEnter2D", Add<BoxCollider2D>("Enemy"));
        Assert.False(anim.GetCurrentAnimatorStateInfo(0).IsName("Up Spikes Kill"));
        anim.gameObject.SendMessage("OnTriggerEnter2D", Add<BoxCollider2D>("Player"));
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Up Spikes Kill"));
    }

    [Fact]
    public void TurretShootsEveryDelayUntilAWallIsDetected()
    {
        ProjectileShooting turret = Add<ProjectileShooting>();
        turret.speed = 4;
        turret.delay = 1;
        turret.whatIsWall = 1 << 9;
        turret.wallCheck = new GameObject("Wall Check").transform;
        turret.wallCheck.position = new Vector3(3, 0, 0);
        turret.firePoint = new GameObject("Fire Point").transform;
        turret.firePoint.position = new Vector3(0.5f, 0, 0);
        turret.bullet = Add<Rigidbody2D>("Bullet").gameObject;
        // Counts spawned copies only: the template is named Bullet and its copies Bullet(Clone).
        Rigidbody2D[] Bullets() => Object.FindObjectsOfType<Rigidbody2D>().Where(b => b.name == "Bullet(Clone)").ToArray();
        // With delay 1 and 0.5 s frames there is no shot after 1 s. One bullet appears at 1.5 s,
        // at the fire point's x of 0.5 with velocity (4, 0), and a second by 2.5 s.
        Frames(2, 0.5f);
        Assert.Empty(Bullets());
        Frames(1, 0.5f);
        Rigidbody2D bullet = Assert.Single(Bullets());
        Assert.Equal((4f, 0f, 0.5f), (bullet.velocity.x, bullet.velocity.y, bullet.transform.position.x));
        Frames(2, 0.5f);
        Assert.Equal(2, Bullets().Length);
        // A box in layer 9, matching whatIsWall, sits at the wall check's position for a single
        // frame and is then deactivated. No bullet follows in the next 3 s, so the turret stays
        // stopped after the wall is gone.
        GameObject wall = new GameObject("Wall") { layer = 9 };
        wall.transform.position = new Vector3(3, 0, 0);
        wall.AddComponent<BoxCollider2D>();
        Frames(1, 0.5f);
        wall.SetActive(false);
        Frames(6, 0.5f);
        Assert.Equal(2, Bullets().Length);
    }

    [Fact]
    public void SpentParticlesAreDestroyed()
    {
        ParticleSystem particles = Add<ParticleSystem>();
        particles.gameObject.AddComponent<ParticleDestroy>();
        Frames(1);
        Assert.False(particles.gameObject == null);
        // The object survives while the system plays. After Stop, ParticleDestroy removes it
        // within one frame.
        particles.Stop();
        Frames(1);
        Assert.True(particles.gameObject == null);
    }

    [Fact]
    public void CameraSpansTheTargetWidthOnScreensUpTo1920()
    {
        Camera camera = Add<Camera>();
        camera.gameObject.AddComponent<ScaleWidthCamera>();
        Frames(1);
        // The first camera, scaled at the starting resolution, still holds 1091/256/2 after the
        // switch. The second, started on a 2560-wide screen, stays at 5.
        Screen.SetResolution(2560, 1440, true);
        Camera wide = Add<Camera>();
        wide.gameObject.AddComponent<ScaleWidthCamera>();
        Frames(1);
        Assert.Equal(1091f / 256 / 2, camera.orthographicSize);
        Assert.Equal(5, wide.orthographicSize);
    }

    [Fact]
    public void SignInActivatesPlayGamesAndIsNotSignedIn()
    {
        Add<SLogin>();
        Frames(1);
        // SLogin makes Play Games the active social platform, and its local user is not
        // authenticated.
        Assert.IsType<PlayGamesPlatform>(Social.Active);
        Assert.False(Social.localUser.authenticated);
    }
}
