using UnityEngine;

/// <summary>
/// Per-scene audio: the ambience follows the pause state and every source follows the mute flag.
/// </summary>
public class SoundManager : MonoBehaviour
{
    //source des sons : effets et ambiances
    [Header("Sounds")]
    public AudioSource soundAmbiances;
    public AudioSource soundEffects;
    public AudioSource clickButtonEffect;
    public AudioClip dungeonMusic;
    public AudioClip stopMusic;


    //lance les effets sonores de l'environnement
    private void Awake()
    {
        

        // Awake picks the clip at once so the first frame does not play the wrong ambience before
        // Update corrects it.
        if (StaticData.GamePaused == false)
        {
            soundAmbiances.clip = dungeonMusic;
            soundAmbiances.Play();
        }
        else
        {
            soundAmbiances.clip = stopMusic;
            soundAmbiances.Play();
        }

        //check si la borne audio est mute ou pas s'il n'y a pas de son
        if (StaticData.NoSound)
        {
            // Applied after Play so a muted kiosk stays silent on scene load.
            MuteSound();
        }
    }

    //met à jour les modifications à la volée, par exemple le pause, play etc
    private void Update()
    {
        if(StaticData.GamePaused == false)
        {
            // Restarts only when the clip changes, so the music is not restarted every frame.
            if(soundAmbiances.clip != dungeonMusic)
            {
                soundAmbiances.clip = dungeonMusic;
                soundAmbiances.Play();
            }
        }
        else
        {
            if(soundAmbiances.clip != stopMusic)
            {
                soundAmbiances.clip = stopMusic;
                soundAmbiances.Play();
            }
        
        }
    }

    //Fait un effet sonore dans l'environnement
    public void MakeSound(AudioClip effect)
    {
        soundEffects.clip = effect;
        soundEffects.Play();
    }

    //Crée un son avec le bouton
    public void MakeSoundWithButton(AudioClip effect)
    {
        clickButtonEffect.clip = effect;
        clickButtonEffect.Play();
    }

    //Coupe tous les sons
    public void MuteSound()
    {
        soundEffects.mute = true;
        soundAmbiances.mute = true;
        clickButtonEffect.mute = true;
    }

    //remet le son
    public void SoundReactivation()
    {
        soundEffects.mute = false;
        soundAmbiances.mute = false;
        clickButtonEffect.mute = false;
    }

    public void RestartSounds()
    {
        soundAmbiances.Play();
    }

    
}
