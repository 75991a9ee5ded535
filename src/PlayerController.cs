/*
 * Moves the player's CharacterController from the x and z values that InputManager writes, and
 * feeds the smoothed values to the Animator. Start finds the GameManager on every copy of the
 * player, but only the local copy caches its CharacterController and Animator and gives
 * PlayerSetup a computed id. StartGame lets only the master player start a game, once, through a
 * server command.
 */
using UnityEngine;
using Mirror;

[RequireComponent(typeof(InputManager))]
[RequireComponent(typeof(CharacterController))]
public class PlayerController : NetworkBehaviour
{
    private Animator animator;

    [SerializeField]
    private float gravity = -9.81f, groundCheckDistance = 0.4f, jumpHeight = 3f;

    public float x, z, xAnimator, zAnimator;

    [SerializeField]
    private Vector3 move;

    [SerializeField]
    private CharacterController controller;

    [SerializeField]
    private float speed;

    [SerializeField]
    private Vector3 gravityVelocity;

    [SerializeField]
    private Transform groundCheck;

    [SerializeField]
    private LayerMask Ground;

    [SerializeField]
    private bool isGrounded;

    [SerializeField]
    private int NetID;

    [SerializeField]
    private int otherNetIDs;

    private GameManager GameManager;

    private PlayerSetup playerSetup;

    public bool isDead;
    public bool gameRunning;
    public bool locallyPaused;
    public bool MasterPlayer;

    private void Start()
    {
        GameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        if (!isLocalPlayer)
            return;

        playerSetup = GetComponent<PlayerSetup>();
        // Subtracts otherNetIDs from the Mirror netId to get a local number; with netId 7 and
        // otherNetIDs 4, NetID is 3. PlayerSetup gets that value.
        NetID = System.Convert.ToInt32(GetComponent<NetworkIdentity>().netId) - otherNetIDs;
        playerSetup.netIDSetup = NetID;

        controller = GetComponent<CharacterController>();
        animator = GetComponent<Animator>();

        if (animator == null)
        {
            Debug.LogError("Character: There is no Animator on this GameObject!");
        }

        isDead = false;
        
    }

    public void StartGame()
    {
        // gameRunning is set locally before the command, so a second press never sends it again.
        if (!gameRunning && MasterPlayer)
        {
            gameRunning = true;
            GetComponent<PlayerManager>().CmdStartGame();
        }
    }

    public void DisableCollision()
    {
        // This turns the CharacterController off for remote copies and on for the local one, so
        // only the local copy is moved by Update.
        if (!isLocalPlayer)
        {
            controller.enabled = false;
        }
        else
        {
            controller.enabled = true;
        }
    }

    void Update()
    {
        // Dead or locally paused players neither animate nor move. This class only clears isDead,
        // in Start, for the local player.
        if (isDead)
            return;

        if (locallyPaused)
            return;

        animator.SetFloat("Horizontal", xAnimator);
        animator.SetFloat("Vertical", zAnimator);

        // Direction is normalized before speed is applied, so diagonal input such as x = 1, z = 1
        // moves at the same speed as a single axis.
        move = (transform.right * x + transform.forward * z).normalized * speed * Time.deltaTime;
        // Downward velocity is set to 10 units per second every frame instead of growing, so
        // falling never speeds up.
        gravityVelocity.y = -10f;

        // A disabled controller skips both moves, but the animator has already been updated above.
        if (!controller.enabled)
            return;

        controller.Move(move);
        controller.Move(gravityVelocity * Time.deltaTime);
    }
}
