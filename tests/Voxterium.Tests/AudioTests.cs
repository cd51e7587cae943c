/*
 * Checks on the shared game that volume settings reach sounds already playing, and that the music
 * toggle blocks and then restarts a track.
 */
using Microsoft.Xna.Framework.Audio;
using Xunit;

[Collection("Game")]
public class AudioTests
{
	private readonly GameFixture fixture;

	public AudioTests(GameFixture fixture)
	{
		this.fixture = fixture;
	}

	[Fact]
	public void AudioOptionsVolumesReachThePlayingSounds()
	{
		fixture.Run(() =>
		{
			AudioPlayer.PlaySong(true);
			AudioPlayer.Play(Track.Menu);
			SoundPlayer.Play(Sound.Explosion);
			SettingsFile.MusicVolume = 0.5f;
			SettingsFile.SoundVolume = 0.25f;
			((TitleScreen)SceneManager.CurrentScene).menu.ShowAudioOptions();
			// The last entry in Playing is the explosion started above; both checks allow a
			// tolerance of 0.05.
			Assert.Equal(0.5f, AudioPlayer.Song.Volume, 0.05f);
			Assert.Equal(0.25f, SoundPlayer.Playing[SoundPlayer.Playing.Count - 1].Volume, 0.05f);
		});
	}

	[Fact]
	public void MusicKeyStopsAndRestartsTheTrack()
	{
		fixture.Run(() =>
		{
			AudioPlayer.PlaySong(true);
			AudioPlayer.Play(Track.Level);
			AudioPlayer.ToggleMusic();
			// Requesting a track while music is off leaves Song null; toggling back on must start
			// that track again, looping.
			AudioPlayer.Play(Track.Level);
			Assert.Null(AudioPlayer.Song);
			AudioPlayer.ToggleMusic();
			Assert.Equal(SoundState.Playing, AudioPlayer.Song.State);
			Assert.True(AudioPlayer.Song.IsLooped);
		});
	}
}
