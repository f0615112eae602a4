/*
 * Turns the player's raw input axes, read from PlayerController, into an animator "Direction"
 * value from 0 to 5 and a sprite flip. It remembers the last moving direction and the current flip
 * for other code to read. Each axis is snapped to its sign first, so any analog amount maps to one
 * of eight directions, or to idle. Left-facing moves reuse the right-facing values with flipX set.
 */
using UnityEngine;

public class PlayerSpriteAnimation : MonoBehaviour
{
    PlayerController playerController;

    private Animator animator;
    private SpriteRenderer spriteRenderer;

    private int lastDirection;
    private bool lastFlipXState;


    // Start is called before the first frame update
    void Start()
    {
        playerController = GetComponent<PlayerController>();
        animator = GetComponentInChildren<Animator>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();

    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(animator.GetInteger("Direction"));
        UpdateAnimationBasedOnMovement();
    }

    private void UpdateAnimationBasedOnMovement()
    {
        Vector3 moveVector = playerController.GetMoveFixed();
        // Math.Sign gives -1, 0 or 1. Example: input (0.3, -0.8) becomes (1, 0, -1), which gives
        // direction 4 with no flip.
        Vector3 roundedMove = new Vector3(System.Math.Sign(moveVector.x),0, System.Math.Sign(moveVector.z));
        
        // Zero means idle and is kept when both axes are zero. That branch leaves flipX unchanged.
        int newDirection = 0;
        switch ((int)roundedMove.x)
        {
            case 1:
                switch ((int)roundedMove.z)
                {
                    case 0:
                        newDirection = 3;
                        spriteRenderer.flipX = false;
                        break;
                    case 1:
                        newDirection = 2;
                        spriteRenderer.flipX = false;
                        break;
                    // En bas à droite
                    case -1:
                        newDirection = 4;
                        spriteRenderer.flipX = false;
                        break;
                }
                break;
            case -1:
                switch ((int)roundedMove.z)
                {
                    case 0:
                        newDirection = 3;
                        spriteRenderer.flipX = true;
                        break;
                    case 1:
                        newDirection = 2;
                        spriteRenderer.flipX = true;
                        break;
                    case -1:
                        newDirection = 4;
                        spriteRenderer.flipX = true;
                        break;
                }
                break;
            case 0:
                switch ((int)roundedMove.z)
                {

                    case 0:
                        newDirection = 0;
                        break;
                    case 1:
                        // Straight up uses 1 with the flip set, and straight down uses 5
                        // unflipped.
                        newDirection = 1;
                        spriteRenderer.flipX = true;
                        break;
                    case -1:
                        newDirection = 5;
                        spriteRenderer.flipX = false;
                        break;
                }
                break;
            
        } 
        
        // Idle frames don't overwrite the stored direction, so GetLastDirection reports the last
        // way the player moved, or 0 before any movement.
        if(newDirection != 0)
        {
            lastDirection = newDirection;
        }
        // Copied every frame. Idle leaves flipX alone, so this keeps the last moving flip.
        lastFlipXState = spriteRenderer.flipX;

        // Mise à jour de l'Animator
        if (newDirection != animator.GetInteger("Direction"))
            {
                animator.SetInteger("Direction", newDirection);
            }
        }  
              

    public int GetLastDirection()
    {
        return lastDirection;
    }

    public bool GetLastFlipXState()
    {
        return lastFlipXState;
    }
}
