/*
 * Runs the pre-race intro: Start begins the in-game music, and once isReadyAnim is set, Update
 * shows the HUD once and, after 0.5 s, plays the ready sound and animation. StartGOGOGO plays the
 * go sound and animation, and StartGame sets GameVar.canGO, which PlayerController.UpdateCar needs
 * before it accepts input.
 */
using UnityEngine;

public class ReadyGOGO : MonoBehaviour
{
    public GameObject HUDGame;

    public Animator gogogoAnimator;
    public Animator readyAnimator;

    public AudioSource sfxGo;
    public AudioSource sfxReady;

    public bool isReadyAnim;
    private bool isHUDshow;
    
    private float delayStart = 0.5f;

    void Start ()
    {
        GameVar.PlayMusicInGame();
    
        Animator anim = GetComponent<Animator>();
        // Root motion is turned off so the intro animation does not move this object.
        anim.applyRootMotion = false;
    }

    void Update()
    {
        if( isReadyAnim )
        {
            if( !isHUDshow )
            {
                isHUDshow = true;
                HUDGame.SetActive( true );
            }

            if( delayStart > 0 )
            {
                delayStart -= Time.deltaTime;

                if( delayStart <= 0 )
                {
                    StartReady();
                }
            }
        }
    }

    public void StartReady()
    {
        GameVar.CheckSFXVol( sfxReady );
        sfxReady.Play();

        readyAnimator.SetBool( "showReady", true );
    }

    public void StartGOGOGO()
    {
        GameVar.CheckSFXVol( sfxGo );
        sfxGo.Play();

        gogogoAnimator.SetBool( "showGOGOGO", true );
    }

    public void StartGame()
    {
        GameVar.canGO = true;
    }
}
