/*
 * Plays background music, looping ambience, sound effects and UI clicks through the three sources
 * in sources, and exposes one shared instance through Instance, which Awake sets. Each effect
 * request goes through PlaySfx. PlaySfx drops the request after game over or when too many copies
 * of that clip are already counted inside or outside the camera view. Otherwise it scales the
 * volume by flat distance from the camera and starts a coroutine that lowers the count once the
 * clip's length has passed. Music and ambience can fade in linearly, and the music coroutine is
 * tracked so that a new track or StopMusic cancels it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EVROVIA
{


    public class SoundManager : MonoBehaviour
    {
       
        /// <summary>
        /// The backgroundMusic and ambient sources loop one clip each, while sfxSimple plays every
        /// one-shot: effects, UI clicks and the win and lose stingers.
        /// </summary>
        public AudioSources sources;
        Camera mainCamera;



        public AudioClip[] testMusics;
        public float timeDelayMusicToMaxVolumn = 0f;
        public AudioClip musicWin;
        public AudioClip musicLose;
        public AudioClip[] randDeadSfx;
        public AudioClips commonClips;

        public AudioClip testAmbience;


        /// <summary>
        /// Copied from isUseSoundManager each time StartSound runs.
        /// </summary>
        public static bool sIsUseSoundManager;

        /// <summary>
        /// Ten values in [0, 1] are drawn once in StartSound and handed out in turn by
        /// GetPreRandNum, so the same sequence repeats every ten draws until StartSound runs again.
        /// </summary>
        private float[] randomNums= new float[10];
        /// <summary>
        /// Starting at -1 makes the first draw return slot 0.
        /// </summary>
        private int _randIndex=-1;
        public bool isUseSoundManager = true;

        public static SoundManager Instance = null;
        //nhạc nền
        private float _musicVolume = 1f;
        //sfx
        private float _sfxVolume = 1f;


        /// <summary>
        /// Maps a clip's instance ID, or a special key, to the number of copies still counted as
        /// playing. Positions outside and inside the camera view are counted in separate maps.
        /// </summary>
        private Dictionary<int, int> sfxPlayingsOutCam = new Dictionary<int, int>();
        private Dictionary<int, int> sfxPlayingsInCam = new Dictionary<int, int>();
        /// <summary>
        /// Holds one cached wait per key, built from the length of the first clip seen with that
        /// key; later clips under the same key reuse it.
        /// </summary>
        private Dictionary<int, WaitForSeconds> sfxWaiters = new Dictionary<int, WaitForSeconds>();
        

        /// <summary>
        /// A clip may have this many copies counted at once while inside the view; the next field
        /// sets the limit outside it. Single-instance calls lower the limit to 1.
        /// </summary>
        public int maxInstancePerSfxPlayingInCam = 5;
        public int maxInstancePerSfxPlayingOutCam = 2;
        /// <summary>
        /// These are the lowest distance factors PlaySfx may apply, inside and outside the view.
        /// </summary>
        public float minVolumnInCam = 0.3f;
        public float minVolumnOutCam = 0.1f;
        private bool isGameOver = false;
        private int countStunGunFiring = 0;

        private Coroutine _corStartPlayMusic;

        private int _curPlayingMusic = 0;
        /// <summary>
        /// This per-track factor is set by IEPlayMusic and multiplied with _musicVolume, for
        /// example 0.5 for in-game music.
        /// </summary>
        private float _musicTrackVolume = 1f;

        /// <summary>
        /// The first instance survives scene loads and later duplicates are destroyed. StartSound
        /// is still called on Instance in both cases, so a duplicate's Awake resets the surviving
        /// manager's random values, camera and game-over flag.
        /// </summary>
        protected void Awake()
        {
            if (SoundManager.Instance == null)
            {
                SoundManager.Instance = this;

                DontDestroyOnLoad(gameObject);
            }
            else if (SoundManager.Instance != this)
            {
                Destroy(gameObject);
            }
            SoundManager.Instance.StartSound();

        }

        public void StartSound()
        {
            SoundManager.sIsUseSoundManager = isUseSoundManager;
            for (int i = 0; i < randomNums.Length; i++)
            {
                randomNums[i] = UnityEngine.Random.Range(0, 1f);
            }
            // The camera is cached here and fetched again lazily by the distance helpers if it
            // becomes null.
            mainCamera = Camera.main;
            isGameOver = false;
        }


        public void SetMusicVolume(float musicVolume)
        {
            // The stored value is the base for later music and ambience volumes. The playing
            // track keeps its own factor from PlayMusic.
            musicVolume = Mathf.Clamp01(musicVolume);

            _musicVolume = musicVolume;
            sources.backgroundMusic.volume = musicVolume * _musicTrackVolume;
            sources.ambient.volume = musicVolume;
        }

        public void SetSfxVolume(float sfxVolume)
        {
            sfxVolume = Mathf.Clamp01(sfxVolume);

            _sfxVolume = sfxVolume;
            sources.sfxSimple.volume = sfxVolume;

        }

        public float GetSfxVolumn()
        {
            return _sfxVolume;
        }

        private float GetPreRandNum()
        {
            _randIndex++;
            // For example, after slot 9 the index wraps back to 0.
            _randIndex = _randIndex % (randomNums.Length);
            return randomNums[_randIndex];
        }

        #region SoundOnEvents


        private void OnEnable()
        {
         
        }



        /// <summary>
        /// isGameOver is set first so PlaySfx drops every effect from now on. The stinger plays on
        /// the effect source, and ambience fades in over the stinger's length.
        /// </summary>
        private void OnGameOver(bool playerWon)
        {
            isGameOver = true;
            StopMusic();
            if (playerWon)
            {
                PlayMusicSfxOneShot(musicWin);
                StartCoroutine(IEFadeInAmbience(testAmbience, musicWin.length));
            }
            else
            {
                PlayMusicSfxOneShot(musicLose);
                StartCoroutine(IEFadeInAmbience(testAmbience, musicLose.length));
            }

        }

        /// <summary>
        /// Only music stops here; isGameOver stays true until StartSound runs again.
        /// </summary>
        public  void OnGameRestart()
        {
            StopMusic();
        }

        public  void OnGameStop()
        {
            StopMusic();
        }

        #endregion SoundOnEvents


        #region SoundEffects

        public void PlaySfxDivider(Vector3 position, float volumn = 1)
        {
            PlaySfx(sources.sfxSimple, commonClips.dividerSplit, position, volumn);
        }

        public void PlaySfxBombExplode(Vector3 position, float volumn = 1)
        {
            PlaySfx(sources.sfxSimple, commonClips.bomb, position, volumn);
        }

        public void PlaySfxBulletFire(AudioClip file, Vector3 position, float volumn = 1)
        {
            PlaySfx(sources.sfxSimple, file, position, volumn);
        }

        /// <summary>
        /// Passing true lowers the limit to one copy of this clip at a time.
        /// </summary>
        public void PlaySfxBulletHit(AudioClip file, Vector3 position, float volumn = 1)
        {
            PlaySfx(sources.sfxSimple, file, position, volumn, true);
        }

        public void PlaySfxGetPowerUp(AudioClip file, Vector3 position, float volumn = 1)
        {
            PlaySfx(sources.sfxSimple, file, position, volumn, true);
        }


        public void PlaySfxMonsterDead(AudioClip file, Vector3 position, float volumn)
        {
            // Without a clip a random death sound plays at the passed volume.
            if (file == null)
            {
                PlayRandomSfxDead(position, volumn);
                return;
            }

            PlaySfx(sources.sfxSimple, file, position, volumn, true);
        }

        public void PlayRandomSfxDead(Vector3 position, float volumn = 1)
        {
            // For example, with 4 clips and a draw of 0.62, floor(2.48) gives index 2. Min keeps a
            // draw of exactly 1 from giving index 4.
            int index = Mathf.Min(Mathf.FloorToInt(GetPreRandNum() * randDeadSfx.Length), randDeadSfx.Length - 1);
            AudioClip file = randDeadSfx[index];
            // Every death clip shares key -1. This pre-fills its wait with the first clip's
            // length, so the chosen clip's own length is never used, and only one death sound is
            // counted at a time.
            if (!sfxWaiters.ContainsKey(-1))
            {
                sfxWaiters[-1] = new WaitForSeconds(randDeadSfx[0].length);
            }
            PlaySfx(sources.sfxSimple, file, position, volumn, true, -1);
        }

        private void PlaySfx(AudioSource source, AudioClip file, Vector3 position, float volumnFactor = 1, bool isSingleInstance = false, int specialKey = 0)
        {

            if (file == null)
            {
                return;
            }
            if (isGameOver)
            {
                return;
            }
            // The counting key is the clip's instance ID unless specialKey, which is ignored when
            // 0, replaces it below.
            int sfxID = file.GetInstanceID();
            // The height is flattened before the view test and the distance, so only the
            // horizontal position matters.
            position.y = 0;
            bool isInCam = IsInsideCameraView(position);
            Dictionary<int, int> counter = isInCam ? sfxPlayingsInCam : sfxPlayingsOutCam;
            float minVolumn = isInCam ? minVolumnInCam : minVolumnOutCam;
            int instanceLimit = isInCam ? maxInstancePerSfxPlayingInCam : maxInstancePerSfxPlayingOutCam;
            if (isSingleInstance)
            {
                instanceLimit = 1;
            }
            if(specialKey!=0)
            {
                sfxID = specialKey;
            }
            if (!sfxWaiters.ContainsKey(sfxID))
            {
                sfxWaiters[sfxID] = new WaitForSeconds(file.length);
            }
            // When the count is already at the limit, the request is dropped with no sound and no
            // coroutine, so the count never exceeds the limit.
            if (counter.ContainsKey(sfxID))
            {
                if (counter[sfxID] < instanceLimit)
                {
                    counter[sfxID]++;
                }
                else
                {
                    return;
                }
            }
            else
            {
                counter[sfxID] = 1;
            }
        
                // minVolumn is the lowest factor distance can give. Example in camera: 150 units
                // away gives 1 - 0.5 = 0.5, and at 210 or more the factor stays at 0.3. The source
                // applies its own volume on top.
                source.PlayOneShot(file, volumnFactor * Mathf.Max(1- DistanceFlatMap(position), minVolumn));
            // This decrements the same map that was just incremented, after the cached wait for
            // this key.
            StartCoroutine(IEWaitSfxEnd(sfxID, counter));
        }

        /// <summary>
        /// The decrement happens in the map chosen at play time, so a copy counted inside the view
        /// is never subtracted from the outside count.
        /// </summary>
        private IEnumerator IEWaitSfxEnd(int sfxID, Dictionary<int, int> counter)
        {
            yield return sfxWaiters[sfxID];
            counter[sfxID]--;

        }

        private bool IsInsideCameraView(Vector3 position)
        {
            if (mainCamera == null)
            {
                mainCamera = Camera.main;
            }
            Vector3 posView = mainCamera.WorldToViewportPoint(position);
            // Only points strictly inside the viewport count; a point exactly on an edge counts as
            // outside.
            return posView.x > 0 && posView.x < 1 && posView.y > 0 && posView.y < 1;
        }

        private float DistanceCameraView(Vector3 position)
        {
            if (mainCamera == null)
            {
                mainCamera = Camera.main;
            }
            Vector3 posView = mainCamera.WorldToViewportPoint(position);
            // This is the viewport Manhattan distance from the screen centre; a corner gives 0.5 +
            // 0.5 = 1.
            return Mathf.Abs(0.5f - posView.x) + Mathf.Abs(0.5f - posView.y);
        }

        /// <summary>
        /// For example, with dx 90 and dz 60 the sum is 150, giving 0.5. Any sum over 300 gives 1.
        /// </summary>
        private float DistanceFlatMap(Vector3 position)
        {
            if (mainCamera == null)
            {
                mainCamera = Camera.main;
            }
            float offsetX =Mathf.Abs( mainCamera.transform.position.x -position.x);
            float offsetZ =Mathf.Abs( mainCamera.transform.position.z - position.z);
            float len = offsetX + offsetZ;
            len = len > 300 ? 1 : len/300f;

            return len;
        }

        /// <summary>
        /// The fixed 0.5 scale is applied on top of the source volume. There is no game-over check
        /// and no instance count.
        /// </summary>
        public void PlayMusicSfxOneShot(AudioClip file)
        {
            sources.sfxSimple.PlayOneShot(file, 0.5f);
        }



        #endregion SoundEffects

        #region Music


        public void StartInGameMusic()
        {
            StopMusic();
            // Fades in over 5 seconds up to half the music volume.
            PlayMusic(commonClips.musicInGame, 5f, 0.5f);
        }

        public void StartMenuMusic()
        {
            StopMusic();
            // Starts at once at the full music volume.
            PlayMusic(commonClips.musicMenu, 0, 1f);
        }



        public void StartDefaultAmbience()
        {
            // The ambience starts at whatever volume the ambient source already has.
            testAmbience.LoadAudioData();
            sources.ambient.clip = testAmbience;
            sources.ambient.loop = true;
            sources.ambient.Play();
        }
        public void PlayMusicOneShot(AudioClip file)
        {
            sources.backgroundMusic.PlayOneShot(file);
        }

        private void PlayMusic(AudioClip file, float volumnIncreaseTime, float volumn)
        {
            if (file != null)
            {
                // The previous fade is stopped first so two coroutines never change the music
                // volume at the same time.
                if (_corStartPlayMusic != null) StopCoroutine(_corStartPlayMusic);

                _corStartPlayMusic = StartCoroutine(IEPlayMusic(file, volumnIncreaseTime, volumn));
            }
        }

        private IEnumerator IEPlayMusic(AudioClip file, float volumnIncreaseTime, float volumn)
        {
            file.LoadAudioData();
            _musicTrackVolume = volumn;
            // For example, with a music volume of 0.8 and a factor of 0.5 the target is 0.4. Over
            // 5 seconds it rises by 0.08 per second.
            float playVolumn = _musicVolume * volumn;
            sources.backgroundMusic.volume = playVolumn;
            sources.backgroundMusic.clip = file;
            sources.backgroundMusic.loop = true;
            sources.backgroundMusic.Play();
            if (volumnIncreaseTime > 0)
            {
                float speed = playVolumn / volumnIncreaseTime;
                sources.backgroundMusic.volume = 0;
                while (sources.backgroundMusic.volume < playVolumn)
                {
                    yield return null;
                    sources.backgroundMusic.volume += speed * Time.deltaTime;
                }
                // Snaps back to the target because the last frame's step can overshoot it.
                sources.backgroundMusic.volume = playVolumn;
            }
        }
          private IEnumerator IEFadeOutAmbience(float volumnDecreaseTime)
        {
            float firstVolumn = sources.ambient.volume;
           
            if (volumnDecreaseTime > 0)
            { 
                float speed = sources.ambient.volume / volumnDecreaseTime;              
                while (sources.ambient.volume >0)
                {
                    yield return null;
                    sources.ambient.volume -= speed * Time.deltaTime;
                }
               
            }
            // The starting volume is put back after the fade so the next Play is not silent.
            sources.ambient.volume = firstVolumn;
            sources.ambient.Stop();
            sources.ambient.clip.UnloadAudioData();
      
        }

        
          private IEnumerator IEFadeInAmbience(AudioClip file, float volumnIncreaseTime)
        {
            file.LoadAudioData();
            sources.ambient.volume = _musicVolume;
            sources.ambient.clip = file;
            sources.ambient.loop = true;
            sources.ambient.Play();
            if (volumnIncreaseTime > 0)
            {
                // If _musicVolume is 0, the loop condition is false at once and the fade ends on
                // the first pass.
                float speed = _musicVolume / volumnIncreaseTime;
                sources.ambient.volume = 0;
                while (sources.ambient.volume < _musicVolume)
                {
                    yield return null;
                    sources.ambient.volume += speed * Time.deltaTime;
                }
                sources.ambient.volume = _musicVolume;
            }
        }


        public void StopMusic()
        {
            // Cancels a fade still in progress. Unloading keeps the clip reference, and
            // IEPlayMusic loads its data again before playing.
            if (_corStartPlayMusic != null) StopCoroutine(_corStartPlayMusic);
            if (sources.backgroundMusic.clip != null)
            {
                sources.backgroundMusic.Stop();
                sources.backgroundMusic.clip.UnloadAudioData();
            }
        }
        public void StopAmbience()
        {
            if (sources.ambient.clip != null)
            {
                sources.ambient.Stop();
                sources.ambient.clip.UnloadAudioData();
            }
        }
        #endregion Music


        #region UIClip
        public void PlayNormalClick()
        {
            PlayUI(commonClips.uiClick, 1f);
        }

        /// <summary>
        /// A null clip is skipped. UI sounds ignore the game-over flag and the instance limits.
        /// </summary>
        private void PlayUI(AudioClip file, float volumn = 1)
        {

            if (file != null)
            {
                sources.sfxSimple.PlayOneShot(file, volumn);
            }


        }
        #endregion UIClip
    }


    /// <summary>
    /// Holds the named clips played by the shortcut methods of SoundManager.
    /// </summary>
    [Serializable]
    public class AudioClips
    {
        public AudioClip uiClick;
        public AudioClip musicMenu;
        public AudioClip musicInGame;

        public AudioClip bomb;
        public AudioClip dividerSplit;
    }

    [Serializable]
    public class AudioSources
    {
        public AudioSource backgroundMusic;
        public AudioSource ambient;
        public AudioSource sfxSimple;
    }

    /// <summary>
    /// Holds a clip with a priority, a delay and a default volume of 0.8.
    /// </summary>
    [Serializable]
    public class AudioDialogX
    {
        public AudioClip file;
        public int priority;
        public float delayTime;
        public float volumn = 0.8f;
    }

}
