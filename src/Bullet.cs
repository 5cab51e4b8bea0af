/*
 * Drives a thrown projectile from launch to cleanup. Start finds the player and fire point by tag,
 * fixes the scale, and launches the body with a forward velocity plus an impulse whose horizontal
 * part is random. OnTriggerEnter2D starts the timer and plays the splash; it damages the player,
 * or calls Freeze on ground and enemies. Freeze stops vertical motion if the bullet is low enough
 * or its timer has expired. Update counts that timer down and destroys the bullet once it falls
 * below y = -12.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Bullet : MonoBehaviour
{
   public float speed = 20f;

   public Rigidbody2D rb;
   public float jumpHeight;

   [SerializeField] private Transform player;
   public Transform firepoint;
   public float randomRange;
   public float min;
   public float max;
   public Animator ani;
   public Transform trans;
   private bool timerCheck = false;

   public float timer = 2f;

   public EquipItem equipitem;


   void Start ()
   {
      player = GameObject.FindGameObjectWithTag("Player").transform;
      
      firepoint = GameObject.FindGameObjectWithTag("FirePoint").transform;
      
      equipitem = GetComponent<EquipItem>();
      transform.localScale = new Vector3(2,2,1);
      
      // Random.Range with floats can return either end of the range, so min equal to max gives a
      // fixed sideways impulse.
      randomRange = Random.Range(min, max);
      Debug.Log(randomRange);
      // The velocity is set first and the impulse is added on top of it. With speed 20, a random
      // value of 3 and jumpHeight 5, the body moves along its right axis at 20 and then also gets
      // a kick of (3, 5).
      rb.velocity = transform.right * speed;
      rb.AddForce(new Vector2(randomRange, jumpHeight), ForceMode2D.Impulse);

      // The random impulse value is compared with the fire point's world x. If they are exactly
      // equal, neither branch runs and the sprite is not tilted.
      if(randomRange > firepoint.position.x)
      {
         transform.Rotate(0,0,-20);
      }
      else if (randomRange < firepoint.position.x)
      {
         transform.Rotate(0,0,20);
      }
      
   }

   public void OnTriggerEnter2D(Collider2D collision)
   {
      // Other bullets and pickups are ignored before timerCheck is set, so touching them does not
      // start the countdown.
      if(collision.name == "Bullet(Clone)" || collision.name == "ItemPickUp" || collision.tag == "ItemPickup")
      {
         return;
      }

      // Any other contact starts the countdown that Freeze reads, including colliders that match
      // neither branch below.
      timerCheck = true; 
      
      if(collision.tag == "Player" || collision.tag == "Sensor")
      {
         Debug.Log(collision.name);
         Debug.LogWarning("Player hit");
         // The damage goes to the player found by tag in Start, not to the collider that was hit,
         // so a hit on a "Sensor" object also hurts that player.
         player.GetComponent<HeroHealth>().TakeDamage(5);
         ani.SetTrigger("splash");
      }
      else if(collision.name == "GroundLayer" || collision.name == "Enemy" || collision.name == "Enemy (1)")
      {
         Debug.LogWarning("geen player");
         ani.SetTrigger("splash");
         Freeze();
      }
   }

   public void Destroy()
   {
      ani.enabled = false;
      this.enabled = false;
      // Inside the component, Destroy(gameObject) binds to Object.Destroy because it takes an
      // argument. It does not call this parameterless method again.
      Destroy(gameObject);
   }


   public void Freeze()
   {
      // Near the ground (y at most -4), the freeze happens at once. Otherwise it only happens when
      // Freeze runs after the timer has gone below zero.
      if(trans.position.y <= -4)
      {
            rb.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionY;
         transform.Rotate(0,0,0);
         ani.SetTrigger("end");
         
      }
      else if(timer < 0)
      {
         timerCheck = false;
         rb.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionY;
         transform.Rotate(0,0,0);
         ani.SetTrigger("end");
      }
   }
   // Update is called once per frame
   void Update()
   {
      if(timerCheck == true)
      {
         timer -= Time.deltaTime;
      }
      // This is a safety net for bullets that miss everything and keep falling.
      if(trans.position.y <= -12)
      {
         Destroy();
      }
   }
}
