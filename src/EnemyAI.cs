/*
 * Drives a melee enemy that patrols between two spots and switches to chasing and attacking the
 * player once the player comes within range. Each frame Update measures the distance to the player
 * and to the current patrol spot. Without a target the enemy turns toward goTo and walks forward,
 * flipping goTo between spot1 and spot2 on each arrival. With a target it turns toward the player
 * and either chases or attacks on a cooldown, while the actual damage is sent later by HitEnemy.
 * ApplyDamage widens chase range and raises speed, and Reset or ResetMe restore the defaults.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : MonoBehaviour
{
    private CharacterController charController;
    private GameManager gManager;
    private EnemyHp enemyHp;

    [HideInInspector]
    public Transform player;
    [HideInInspector]
    public Transform spot1;
    [HideInInspector]
    public Transform spot2;
    [HideInInspector]
    public Transform goTo;

    public bool destroyed;
    private bool inAnimation;
    public bool haveTarget;
    private bool change;
    private Vector3 moveDirection = Vector3.zero;
    public float distanceSpot;
    public float distancePlayer;
    public float lookAtDistance = 25.0f;
    public float chaseRange = 8.0f;
    public float moveSpeed = 5.0f;
    public float damping = 6.0f;
    public float attackRange = 2.0f;
    float attackTime;
    public int attackRepeatTime = 1;
    public int damage = 10;
    private Animator anim;

    void Start()
    {
        // Start caches its components and finds the player by the "Player" tag; enemyHp must be
        // assigned before SetSound runs, because SetSound reads the mob name from it.
        if (charController == null)
            charController = gameObject.GetComponent(typeof(CharacterController))as CharacterController;
        if (gManager == null)
            gManager = FindObjectOfType(typeof (GameManager)) as GameManager;
        // attackTime starts at the current time, so the first attack can fire as soon as the clock
        // passes it.
        attackTime = Time.time;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        enemyHp = GetComponent<EnemyHp>();
        SetSound();
    } 
     
     void Update()
     {
         if (!destroyed)
         {
             distancePlayer = Vector3.Distance(player.position, transform.position);
             distanceSpot = Vector3.Distance(goTo.position, transform.position);
             if (haveTarget)
             {
                 // Turning is skipped while an attack clip plays, so the enemy keeps its facing
                 // through the swing.
                 if (distancePlayer < lookAtDistance && !destroyed && !gManager.iAmDead && !inAnimation)
                     LookAt();
                 
                 // Attack range is checked before chase range: with the defaults, within 2 units
                 // the enemy stands and attacks, and between 2 and 8 units it walks toward the
                 // player.
                 if (distancePlayer < attackRange)
                 {
                     if (!destroyed && !gManager.iAmDead)
                         Attack();
                 }
                 else if (distancePlayer < chaseRange && !destroyed && !gManager.iAmDead && !inAnimation)
                     Chase();

                 // Beyond chaseRange the target is dropped, and Reset restores the default ranges
                 // and speed, which also removes any growth from ApplyDamage.
                 if (distancePlayer > chaseRange)
                 {
                     haveTarget = false;
                     Reset();
                 }
             }
             else
             {
                 // The 100-unit limit applies only to patrolling; the enemy turns toward and walks
                 // to the spot only while it is within that distance.
                 if (distanceSpot < 100f)
                     LookAt();
                 // Coming within attackRange of the spot counts as arrival; change alternates the
                 // next spot, so successive arrivals set spot2, spot1, spot2 and so on.
                 if (distanceSpot < attackRange)
                 {
                     if (change)
                     {
                         goTo = spot1; change = false;
                     }
                     else
                     {
                         goTo = spot2; change = true;
                     }
                 }
                 else if (distanceSpot < 100f)
                 {
                     Chase();     
                 }
                 // Switching to target mode takes effect on the next frame, when the target branch
                 // runs.
                 if (distancePlayer < chaseRange)
                     haveTarget = true;
             }
         }
     }

     private void LookAt()
     {
         Vector3 playerPos;
         if (haveTarget)
             playerPos = player.position;
         else
             playerPos = goTo.position;
         var rotation = Quaternion.LookRotation(playerPos - transform.position);
         // Zeroing the x and z components keeps only the turn about the vertical axis, so the body
         // does not tilt toward a point above or below it.
         rotation.x = 0;
         rotation.z = 0;

         // The factor deltaTime times damping eases toward the goal; with damping 6 at 60 fps,
         // each frame covers about a tenth of the remaining angle.
         transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
     }

     private void Chase()
     {
         animation.CrossFade("Walk");

         // The enemy moves along its current facing rather than straight at the goal, so its path
         // relies on LookAt turning it; at moveSpeed 5 it covers 5 units per second.
         moveDirection = transform.forward;
         moveDirection *= moveSpeed;

         charController.Move(moveDirection * Time.deltaTime);
     }

     private void Attack()
     {
         // This is the cooldown: with attackRepeatTime 1, an attack at t=10 blocks further attacks
         // until t passes 11.
         if (Time.time > attackTime)
         {
             inAnimation = true;
             StartCoroutine(DoAnimation("Attack"));
             attackTime = Time.time + attackRepeatTime;
             AttackSound();
         }
     }

     public void HitEnemy()   // dmg from animation eventmethod HitEnemy
     {
         if (player.GetComponent<PlayerHealth>().health > 0 && !gManager.iAmDead)
         {
             // The player's health and the GameManager death flag are checked first, so no damage
             // is sent to a player who is already dead.
             player.SendMessage("GetDamaged", damage, SendMessageOptions.DontRequireReceiver);
         }
     }

     public void ApplyDamage()
     {
         // Each call adds 0.2 to speed and 4 to chaseRange, so after two hits the default range of
         // 8 becomes 16; the growth stays until Reset or ResetMe.
         if (enemyHp.NameOfTheMob() == "yeti")
         {
             moveSpeed += 0.2f;
             lookAtDistance = 25.0f;
             chaseRange += 4f;
         }
         else
         {
             moveSpeed += 0.2f;
             lookAtDistance = 25.0f;
             chaseRange += 4f;
         }
     }

     public void ResetMe()
     {
         // Unlike Reset, this also rewinds the Death, Attack and Walk clips and clears destroyed,
         // so a destroyed enemy resumes running Update.
         animation.Stop();
         animation["Death"].time = 0;
         animation["Attack"].time = 0;
         animation["Walk"].time = 0;
         destroyed = false;
         lookAtDistance = 25.0f;
         chaseRange = 8.0f;
         moveSpeed = 5.0f;
         inAnimation = false;
     }

     public void Reset()
     {
         lookAtDistance = 25.0f;
         chaseRange = 8.0f;
         moveSpeed = 5.0f;
         inAnimation = false;
     }

     private IEnumerator DoAnimation(string animationName)
     {
         // inAnimation stays true for the clip's full length, which blocks LookAt and Chase in
         // Update until it is cleared.
         animation.CrossFade(animationName);
         yield return new WaitForSeconds(animation[animationName].length);
         inAnimation = false;
     }

     private void SetSound()
     {
         // The clip is chosen by mob name; a name not listed leaves audio.clip unchanged.
         switch (enemyHp.NameOfTheMob())
         {
             case "Pauk":
                 audio.clip = Resources.Load("Audio/Kripovi/Spider", typeof(AudioClip)) as AudioClip;
                 break;
             case "DarkMan":
                 audio.clip = Resources.Load("Audio/Kripovi/Darkman", typeof(AudioClip)) as AudioClip;
                 break;
             case "yeti":
                 audio.clip = Resources.Load("Audio/Kripovi/Yeti", typeof(AudioClip)) as AudioClip;
                 break;
             case "zombie":
                 audio.clip = Resources.Load("Audio/Kripovi/Zombie", typeof(AudioClip)) as AudioClip;
                 break;
             default:
                 break;
         }
     }
     private void AttackSound()
     {
         // Volume is reread from the sound effects setting on every attack, so slider changes
         // apply to the next swing.
         audio.volume = gManager.cAudio.SoundEffects;
         audio.PlayOneShot(audio.clip);
     }
}
