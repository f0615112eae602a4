/*
 * Keeps a UI image in step with the player's shotgun mode, swapping between two sprites and firing
 * matching animator triggers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShotgunModeUI : MonoBehaviour
{
    
    public Sprite onSprite;
    public Sprite offSprite;
    public PlayerStats player;

    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any Inspector-assigned player with the PlayerStats found on the object named
        // Player.
        player = GameObject.Find("Player").GetComponent<PlayerStats>();
        animator = GetComponentInParent<Animator>();
        UpdateImage();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled each frame, so the sprite and trigger are set again even when the mode hasn't
        // changed.
        UpdateImage();
    }

    void UpdateImage()
    {
        if (player.GetShotgunMode())
        {
            this.GetComponent<Image>().sprite = onSprite;
            animator.SetTrigger("SG_ON");
        }
        else
        {
            this.GetComponent<Image>().sprite = offSprite;
            animator.SetTrigger("SG_OFF");
        }
    }
}
