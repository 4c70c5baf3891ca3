/*
 * A lazily created singleton owns one looping music AudioSource and a pool of 100 sound-effect
 * sources. Changing music fades the playing track out over 1.5 s with an eased volume, then swaps
 * the clip and restores the volume. Effects play on the first idle pool source at a given
 * position. Two voice cues are rate-limited by comparing caller-supplied times with static
 * last-play times.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JaltatoRetro;

namespace JaltatoRetro
{
	public class JaltatoRetroAudio
	{
		public const String MUSIC_MAINMENU ="Finally On Earth FINAL 4";

		public const String MUSIC_CREDITS ="Everything is just for a while";

		public const String MUSIC_SHIPSELECTION ="ShipSelector";
		
		public const String MUSIC_ENDING ="Outer space pilot";
		
		public const String MUSIC_LEVELINTRO ="JaltatoChip2";

        public const String MUSIC_LEVELOUTRO_WIN = "spinoff_long";

        public const String MUSIC_LEVELOUTRO_LOSE = "spinoff_long";
        
        public const String MUSIC_EMPTY = "music_empty";

        public const String MUSIC_DRONE = "dron_space3";

        public const String MUSIC_DRONEBLIP = "drone_con_blip";

        public const String MUSIC_HIGHSCORES = "08-So Is Man's Heart";

        public const String MUSIC_ENDGAME = "Outer space pilot";



        public const String SFX_MENU_MOVE = "Menu_Move";
        public const String SFX_MENU_SELECT = "Menu_Select";
        public const String SFX_MENU_BACK = "Menu_Back";

		protected static JaltatoRetroAudio _instance;

		protected GameObject _musicSourceGO;
		protected AudioSource _musicAudioSource;
		
		protected List<AudioSource> _sfxAudioSources;

        private float MAXMUSICVOLUME = 1.0f;
        private float MUSICFADETIME = 1.5f;

        public bool dirtyClip = false;

        private static float oldTime = 0.0f;
        private static float oldDamageTime = 0.0f;


		protected float sfxVolume = 0.4f;

        public JaltatoRetroAudio()
		{
			// A "_Music" object already in the scene is reused; only when none exists is one
			// created, with looping on and doppler off.
			_musicSourceGO = GameObject.Find("_Music");
			if(_musicSourceGO == null)
			{
				_musicSourceGO = new GameObject();
				_musicSourceGO.transform.position = Vector3.zero;
				_musicSourceGO.AddComponent<AudioSource>();
				_musicSourceGO.name="_Music";
				_musicSourceGO.audio.priority = 0;
				_musicSourceGO.audio.loop = true;
                _musicSourceGO.audio.dopplerLevel = 0;
			}
			_musicAudioSource = _musicSourceGO.GetComponent<AudioSource>();
			
			_sfxAudioSources = new List<AudioSource>();
			// The pool caps simultaneous effects at 100; PlaySound drops sounds while every source
			// is busy.
			for(int i = 0; i < 100; i ++)
			{
				GameObject sfxSourceGO = new GameObject();
				sfxSourceGO.transform.position = Vector3.zero;
				AudioSource sfxSource = sfxSourceGO.AddComponent<AudioSource>();
                sfxSource.rolloffMode = AudioRolloffMode.Logarithmic;
                sfxSource.dopplerLevel = 0f;
                sfxSource.priority = 250;
				sfxSourceGO.name="_Sfx_" + i;
				_sfxAudioSources.Add(sfxSourceGO.audio);
			}
		}
		
		public static JaltatoRetroAudio Self
		{
			get
			{
				if(_instance == null)
				{
					_instance = new JaltatoRetroAudio();
				}
				return _instance;
			}
		}
		
		public void PlayMusic(String fileName)
		{
			AudioClip clip = ResourcesManager.Self.LoadMusic(fileName);
			// With the music source disabled, requests are ignored after the clip is loaded.
			if(!_musicAudioSource.enabled)
			{
				return;
			}

		    // dirtyClip stays true while a fade is pending, so even the clip still assigned is not
		    // skipped mid-fade; another fade is started instead.
		    if (clip == _musicAudioSource.clip &&
		            !dirtyClip)
			{
				return;
			}
			if(_musicAudioSource.isPlaying)
			{
                dirtyClip = true;
			    // Volume eases from its current value to 0 over MUSICFADETIME; on completion the
			    // new clip starts at MAXMUSICVOLUME.
			    Easing.easeFloat(_musicAudioSource.volume, 0, MUSICFADETIME, EasingType.OutCubic)
			        .setOnEasingProgressFloat((es, val) =>
			        {
			            _musicAudioSource.volume = val;
			        })
			        .setOnEasingComplete(() =>
			        {
                        dirtyClip = false;
                        _musicAudioSource.clip = clip;
                        _musicAudioSource.Play();
                        _musicAudioSource.volume = MAXMUSICVOLUME;
			        });
			}
			else
			{
				// With nothing playing, the clip switches at once and the volume is left as it is.
				_musicAudioSource.clip = clip;
                _musicAudioSource.Play();
                dirtyClip = false;
			}
		}
		
		/// <summary>
		/// Plays at the main camera's position, or at the origin when there is no main camera.
		/// </summary>
		public void PlaySound(String fileName)
		{
			Vector3 p = Vector3.zero;
			if(Camera.main != null)
			{
				p = Camera.main.transform.position;
			}
			PlaySound(fileName, p);
		}

        public void setMusicVolume(float volume)
        {
            _musicAudioSource.volume = volume;
            // This also sets the level restored after each fade.
            this.MAXMUSICVOLUME = volume;
        }

        public void setSfxVolume(float volume)
        {
            foreach(AudioSource source in _sfxAudioSources)
            {
                source.volume = volume;
            }
            // The stored value is applied to every later effect, since PlaySound sets volume on
            // each play.
            this.sfxVolume = volume;
        }
		
		public void PlaySound(String fileName, Vector3 position)
		{
			try
			{
				AudioClip clip = ResourcesManager.Self.LoadSound(fileName);
				foreach(AudioSource sfxSource in _sfxAudioSources)
				{
					if(sfxSource.isPlaying)
					{
						continue;
					}
					sfxSource.gameObject.transform.position = position;
					sfxSource.clip = clip;

				    // A name starting with '!' gets a random pitch between 0.9 and 1.1; the name
				    // goes to LoadSound unchanged.
				    if (fileName[0] == '!')
				    {
				        sfxSource.pitch = 1+UnityEngine.Random.Range(-.1f, .1f);
				    }
				    else
				    {
				        sfxSource.pitch = 1f;
				    }
					sfxSource.Play();
				    // Names starting with "v_" play at 90% of sfxVolume, e.g. 0.4 becomes 0.36.
				    if (fileName.StartsWith("v_"))
				    {
				        sfxSource.volume = sfxVolume*.9f;
				    }
				    else
				    {
				        sfxSource.volume = sfxVolume;
                    }
                    
					// Only the first idle source plays; the loop stops here.
					return;
				}
			}
			catch(Exception)
			{
				//silently fail
			}
		}

	    public void PlayPingSound(float _curTime)
	    {
            // Plays only when more than 8 s have passed since the last play: with oldTime 0, a
            // call at 5 is skipped, 9 plays, and the next is allowed after 17.
            if (_curTime - oldTime > 8f)
            {
                PlaySound("v_incoming");
                oldTime = _curTime;
            }
	    }

        public void PlayDamageCritical(float _curDamageTime)
        {
            // Same rule with a 10 s gap, tracked separately.
            if (_curDamageTime - oldDamageTime > 10f)
            {
                PlaySound("v_damagecritical");
                oldDamageTime = _curDamageTime;
            }
        }

        public void ResetDamageCounter()
        {
            // With the stamp at 0, the next call with a time above 10 plays.
            oldDamageTime = 0f;
        }
	}
}
