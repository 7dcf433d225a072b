/*
 * Runs a three-phase boss fight built on the brightness and contrast settings. While decay is on,
 * Update lowers both sliders every frame. onSettingsChange sets bossImg's alpha from the
 * contrast-minus-brightness gap, enables the apply button when that alpha falls below 0.33, and
 * costs a life when brightness drops below 0.01. SetPhase runs phase 0 from StartCall, and
 * CheckPhase advances it further only while activateNewSection is true; phase 3 raises KillBoss.
 * LifeLost pauses decay until StartDecay is called.
 */
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine;
using Doozy.Engine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.Playables;

public class SectionManager1_2_Boss : Section
{
    public GameObject brightnessObj;
    public GameObject handle;
    Slider brightnessSlider;
    Animator brightnessAnim;
    bool stopDecay;
    public Animator LifesBarAnimator;
    public Animator backgroundAnimator;
    public Image bossImg;
    public Animator bossAnimator;
    public GameObject rightButton;
    public TextMeshProUGUI contrastText;
    public Slider contrastSlider;
    [Range(0,1)]
    public float transparenceDifferenceOffset = 0.4f;
    [Range(0,1)]
    public float opacityDifferenceOffset = 0.2f;
    /// <summary>
    /// Index of the next SetPhase step: StartCall moves it from 0 to 1, and it stops advancing at
    /// 3, after which every SetPhase call sends KillBoss again.
    /// </summary>
    int phase;
    /// <summary>
    /// Counts down in LifeLost; the third loss from 3 reaches 0 and sends GameOver.
    /// </summary>
    int lifes = 3;
    public float brightnessDecayAmount = 5; //seconds the brightness bar needs to go down from 100 to 0;
    /// <summary>
    /// Contrast counterpart of brightnessDecayAmount, used as the divisor for contrastSlider in
    /// Decay.
    /// </summary>
    public float contrastDecayAmount = 5;
    public GameObject draggableHeart;
    public GameObject slot;
    public GameObject enablePhase2;
    public GameObject applyPhase2;
    public GameObject enablePhase3;
    public GameObject applyPhase3;
    public GameObject bossInsult;
    public GameObject applyButtonLabel;
    /// <summary>
    /// True until SetPhase case 1; only in the first phase does onSettingsChange set
    /// activateNewSection itself and start or stop the apply button's loop animation.
    /// </summary>
    bool firstPhase = true;
    public PlayableDirector director;
    public SpringJoint2D draggerJoint;
    public GameObject heartDragger;
    
    /// <summary>
    /// Update sets this once the first phase is over and activateNewSection is true, and clears it
    /// when activateNewSection turns false; while it is set, applyPhase2's text fades together with
    /// the apply button.
    /// </summary>
    bool blendText;
    /// <summary>
    /// Lets one drop below 0.01 brightness cost a single life: LifeLost clears it in cases 1 and 2,
    /// and StartDecay sets it again.
    /// </summary>
    bool canLooseLife = true;
    AudioClip hurtSound;
    protected override void StartCall()
    {
        WorldManager.Instance.EnableSetting(WorldManager.Settings.Brightness);
        WorldManager.Instance.EnableSetting(WorldManager.Settings.Contrast);
        // Resources.Load returns null if no clip exists at Audio/classic_hurt under a Resources
        // folder.
        hurtSound = Resources.Load<AudioClip>("Audio/classic_hurt");
        // These lookups must come before SetPhase below, whose phase 0 writes
        // brightnessSlider.value and whose StartDecay call uses brightnessAnim.
        brightnessSlider = brightnessObj.GetComponent<Slider>();
        brightnessAnim = brightnessObj.GetComponent<Animator>();
        // The apply button starts locked; onSettingsChange unlocks it once bossImg is faint
        // enough.
        this.applyButton.GetComponentInChildren<UIButton>().Interactable = false;
        SetPhase();
    }
    private void Update()
    {
        if (stopDecay == false)
        {
            Decay();
        }

        // Checked every frame, so the loop animation cannot keep running while the section is not
        // ready.
        if (activateNewSection == false)
        {
            if (this.applyButton.GetComponent<UIButton>().NormalLoopAnimation.IsPlaying)
            {
                this.applyButton.GetComponent<UIButton>().StopNormalLoopAnimation();
            }
        }

        if (blendText != true)
        {
            if ((firstPhase == false) && activateNewSection)
            {
                blendText = true;
            }
        }
        else if (activateNewSection == false)
        {
            blendText = false;
        }
    }

    public override void ActivateNewSection()
    {
    }

    protected override void onSettingsChange()
    {
        float valBright = WorldManager.Instance.Brightness;
        // Reads contrastSlider.value directly rather than WorldManager contrast; with the default
        // offsets, a gap of 0.4 maps to 0 and 0.2 to 1 before easing, for a linear remap.
        float valRemap = Utilities.Remap(contrastSlider.value - valBright,transparenceDifferenceOffset,opacityDifferenceOffset,0,1);
        valRemap = 1 - Utilities.easeBezier(1,0,1,0,valRemap);
        Color newColor = bossImg.color;
        newColor.a = valRemap;
        bossImg.color = newColor;
        if (applyButton != null)
        {
        this.applyButton.GetComponent<CanvasGroup>().alpha = 1 - valRemap;
        this.applyButton.GetComponent<UIButton>().UpdateStartAlpha();
            if(blendText)
            {
            applyPhase2.GetComponent<TextMeshProUGUI>().alpha = 1 - valRemap;
            }
        }
        
        
        // Below 0.33 image alpha the apply button becomes clickable in every phase, but only the
        // first phase also marks the section ready and starts the loop animation.
        if (valRemap < 0.33f)
        {
            this.applyButton.GetComponent<BoxCollider2D>().enabled = true;
            this.applyButton.GetComponentInChildren<UIButton>().Interactable = true;
            this.applyButton.GetComponent<UIButton>().CanvasGroup.blocksRaycasts = true;
            
            if(firstPhase)
            {
                activateNewSection = true;
                this.applyButton.GetComponent<UIButton>().StartNormalLoopAnimation();
            }
        }
        else if(activateNewSection)
        {
            // This branch runs only while the section is ready; after the first phase it locks the
            // button but leaves activateNewSection unchanged.
            this.applyButton.GetComponent<BoxCollider2D>().enabled = false;
            this.applyButton.GetComponentInChildren<UIButton>().Interactable = false;
            this.applyButton.GetComponent<UIButton>().CanvasGroup.blocksRaycasts = false;
            
            if(firstPhase)
            {
                activateNewSection = false;
                this.applyButton.GetComponent<UIButton>().StopNormalLoopAnimation();
            }
        }

        // Reads WorldManager brightness, not brightnessSlider; a slider reset to 0.8 and decaying
        // at the default 0.2 per second reaches zero after about 4 seconds.
        if(WorldManager.Instance.Brightness<0.01f && canLooseLife)
        {
            LifeLost();
        }
    }

    void Decay()
    {
        // Dividing frame time by the decay amount keeps the drop independent of frame rate: with
        // 5, each slider loses 0.2 per second, about 0.0033 per frame at 60 fps.
        brightnessSlider.value -= Time.deltaTime/brightnessDecayAmount;
        contrastSlider.value -= Time.deltaTime/contrastDecayAmount;
    }

    /// <summary>
    /// Advances only while activateNewSection is true, so a call made while the section is not
    /// ready does nothing.
    /// </summary>
    public void CheckPhase()
    {
        if(activateNewSection)
        {
            SetPhase();
        }
    }

    public void SetPhase()
    {
        switch (phase)
        {
            case 0:
                // Phase 0 runs from StartCall: it sets both the slider and WorldManager brightness
                // to 0.8, resets contrast and starts decay.
                phase++;
                brightnessSlider.value = 0.8f;
                WorldManager.Instance.Brightness = 0.8f;
                ResetContrast();
                StartDecay();
                break;
            case 1:
                // Moves to the second phase: it ends the ready state and first-phase behaviour,
                // sets the right button's operationValue to 0.15, shows the phase-two objects and
                // attaches the spring joint to applyPhase2's rigidbody.
                ResetContrast();
                activateNewSection = false;
                this.applyButton.GetComponent<UIButton>().StopNormalLoopAnimation();
                firstPhase = false;
                applyButtonLabel.SetActive(false);
                this.applyButton.GetComponent<BoxCollider2D>().enabled = true;
                bossAnimator.SetTrigger("ChangeForm");
                backgroundAnimator.SetTrigger("BackgroundExplosion");
                rightButton.GetComponent<ButtonContrastBehaviour>().operationValue = 0.15f;
                contrastText.text = "c̶o̵n̷t̴r̶u̵s̴t̵";
                enablePhase2.SetActive(true);
                applyPhase2.SetActive(true);
                phase++;
                draggerJoint.connectedBody = applyPhase2.GetComponent<Rigidbody2D>();
                break;
            case 2:
                // The final setup stops decay, locks the brightness slider and right button, and
                // starts the timeline director and the draggable heart; the slider shows 0.8 while
                // WorldManager brightness is set to 0.5.
                brightnessAnim.enabled = true;
                this.applyButton.GetComponent<BoxCollider2D>().enabled = false;
                this.applyButton.GetComponent<CanvasGroup>().blocksRaycasts = false;
                enablePhase2.SetActive(false);
                applyPhase2.SetActive(false);
                enablePhase3.SetActive(true);
                applyPhase3.SetActive(true);
                ResetContrast();
                stopDecay = true;
                brightnessSlider.value = 0.8f;
                WorldManager.Instance.Brightness = 0.5f;
                rightButton.GetComponent<ButtonContrastBehaviour>().operationValue = 0.1f;
                bossAnimator.SetTrigger("ChangeForm");
                rightButton.GetComponent<UIButton>().Interactable = false;
                brightnessSlider.interactable = false;
                director.Play();
                handle.GetComponent<Image>().enabled = false;
                draggableHeart.SetActive(true);
                heartDragger.SetActive(true);
                slot.SetActive(true);
                contrastText.text = "ċ̴ơ̷n̷̉ṫ̷r̶̈u̴̇ s̷̾t̷̍";
                applyPhase3.SetActive(true);
                bossInsult.SetActive(true);
                phase++;
                // The dragger's apply target and joint body are both switched to applyPhase3
                // before ResetPosition runs.
                draggerJoint.gameObject.GetComponent<UIElementDragger>().apply = this.applyPhase3;
                draggerJoint.connectedBody = applyPhase3.GetComponent<Rigidbody2D>();
                draggerJoint.gameObject.GetComponent<UIElementDragger>().ResetPosition();
                applyBehaviour.isInteractable = true;
                break;
            case 3:
                // phase stays at 3 here, so every later call sends KillBoss again.
                GameEventMessage.SendEvent("KillBoss");
                break;
            default:
                break;
        }
    }

    void ResetContrast()
    {
        // Each phase change restarts contrast at 0.05 rather than 0.
        contrastSlider.value = 0.05f;
    }

    void LifeLost()
    {
        // The decrement comes before the switch, so starting from 3 the first loss lands on case
        // 2, the second on case 1 and the third on case 0, which sends GameOver.
        lifes--;
        rightButton.GetComponent<UIButton>().Interactable = false;
        // Every loss pauses decay, locks the brightness slider and right button, and puts the
        // slider back at 0.8; decay resumes only when StartDecay is called.
        stopDecay = true;
        brightnessSlider.interactable = false;
        brightnessSlider.value = 0.8f;
        switch (lifes)
        {
            
            case 0:
                GameEventMessage.SendEvent("GameOver");
                break;
            case 1:
                canLooseLife = false;
                Camera.main.GetComponent<AudioSource>().PlayOneShot(hurtSound);
                LifesBarAnimator.SetTrigger("UseLife");
                Camera.main.DOShakeRotation(0.5f,2,10,90,true);
                break;
            case 2:
                Camera.main.GetComponent<AudioSource>().PlayOneShot(hurtSound);
                canLooseLife = false;
                LifesBarAnimator.SetTrigger("UseLife");
                Camera.main.DOShakeRotation(0.5f,2,10,90,true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Undoes LifeLost's pause and re-arms life loss; it also disables brightnessAnim, which phase
    /// 2 enables again.
    /// </summary>
    public void StartDecay()
    {
        stopDecay = false;
        rightButton.GetComponent<UIButton>().Interactable = true;
        canLooseLife = true;
        brightnessAnim.enabled = false;
        brightnessSlider.interactable = true;
    }
}
