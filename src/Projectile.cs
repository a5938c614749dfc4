/*
 * Base projectile that launches, can charge while attached to its firer, deals direct and splash
 * damage on collision and expires after its lifetime. Start sets the initial velocity and scatter
 * and records the offset to the attacker. Update then either holds a charging shot at that offset
 * while growing _Damage or, once Charged, flies it straight at Speed and counts down LifeTime.
 * ProjectileFactory fills the public fields before Start runs, and Weap.StartReload is called once
 * the shot stops charging. The sprite colour follows the current damage on a five-step gradient.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float LifeTime = 2;
    public float Damage;
    /// <summary>
    /// Damage actually dealt: uncharged shots get Damage at once, charged shots start from zero and
    /// grow while charging.
    /// </summary>
    protected float _Damage;
    /// <summary>
    /// Keeps the original charge time, since ChargeTime itself is raised when the player releases.
    /// </summary>
    protected float LengthCharge;
    public Entity Attacker;
    public Entity Target;
    public WeaponType type;
    public float Speed;
    public GameObject Explosion;
    /// <summary>
    /// Seconds spent charging so far.
    /// </summary>
    float _ChargeTime;
    public float ChargeTime;
    public WeaponChargeType chType;
    public int WeaponNum;
    public float Range;
    public float ScatterAngle;
    public Weapon Weap;
    public bool Charged;
    /// <summary>
    /// Marks a projectile spawned by another projectile; such shots skip the attacker's rotation,
    /// velocity and offset.
    /// </summary>
    public bool Child;
    public float SplashRadius;
    /// <summary>
    /// Spawn offset in the attacker's local frame, used to keep a charging shot at the same point
    /// on the ship.
    /// </summary>
    public Vector3 diff;
    public Quaternion RotDiff;
    public virtual void Start()
    {
        Vector2 velocity = Vector2.zero;
        if (!Child)
        {
            if (Attacker is Ship)
            {
                transform.rotation = Attacker.transform.rotation;
            }
            velocity = Attacker.GetComponent<Rigidbody2D>().velocity;
        }
        // Initial velocity is Speed along the facing plus the attacker's velocity, so shots from a
        // moving ship keep its motion; once charged, Update replaces it with plain Speed along the
        // facing.
        GetComponent<Rigidbody2D>().velocity = Speed * (Vector2)transform.up + velocity;
        LengthCharge = ChargeTime;
        if (ChargeTime <= 0)
        {
            _Damage = Damage;
        }
        // Scatter is a uniform random turn within plus or minus ScatterAngle degrees; it comes
        // after the velocity is set and takes effect when Update resets velocity along the new
        // facing.
        transform.Rotate(Vector3.forward, Random.Range(-ScatterAngle, ScatterAngle));
        if (!Child)
        {
            // The offset is stored unrotated so Update can re-rotate it by the attacker's current
            // rotation, and parenting makes the shot follow the ship until Update detaches it.
            diff = Quaternion.Inverse(Attacker.transform.rotation) * (transform.position - Attacker.transform.position);
            transform.SetParent(Attacker.transform);
            RotDiff = Attacker.transform.rotation;
        }      
        // Instant shots are marked charged at once, aim-assisted when fired from a ship and start
        // the weapon's reload immediately; charged shots start it when charging ends.
        if (ChargeTime <= 0)
        {
            Charged = true;
            if (Attacker is Ship)
            {
                AutoAim();
            }
            Weap.StartReload();
        }

        if (GetComponent<SpriteRenderer>() != null)
        {
            GetComponent<SpriteRenderer>().color = GetColorOfDamage(_Damage);
        }
    }
    /// <summary>
    /// Direct damage goes to a Requestable entity on the hit collider, and splash then sends the
    /// same amount to every other Requestable entity within SplashRadius. The projectile dies
    /// whatever it hit.
    /// </summary>
    public virtual void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.GetComponent<Entity>() && col.collider.GetComponent<Entity>() is Requestable)
        {
            (col.collider.GetComponent<Entity>() as Requestable).Request(new DamageRequest(_Damage, Attacker));
            if (SplashRadius > 0)
            {
                Collider2D[] nearbyColliders = Physics2D.OverlapCircleAll(transform.position, SplashRadius);
                foreach (Collider2D collider in nearbyColliders)
                {
                    if (collider.gameObject != col.gameObject && collider.gameObject.GetComponent<Entity>() is Requestable)
                    {
                        float factor = 1;
                        if (Attacker==PlayerController.Main.person.Container.HostEntity)
                        {
                            factor = 1;
                        }
                        (collider.gameObject.GetComponent<Entity>() as Requestable).Request(new DamageRequest(_Damage*factor, Attacker));

                    }
                }
            }

        }
        if (Explosion != null)
        {
            GameObject go = Instantiate(Explosion, col.contacts[0].point, Quaternion.identity);
            go.transform.parent = col.collider.transform;
                // The effect follows what was hit; example: SplashRadius 2 triples its scale.
                go.transform.localScale *= (1+SplashRadius);
        }
        Death();
    }
    /// <summary>
    /// Assist runs only for the player's ship. For each ship within 60 units whose direction is
    /// under 15 degrees off the firer's facing, it turns toward that ship's position plus 0.3 s of
    /// its velocity. The turns add up when several ships qualify.
    /// </summary>
    void AutoAim()
    {
        if (Attacker==PlayerController.Main.person.Container.HostEntity)
        {
            Collider2D[] nearbyColliders = Physics2D.OverlapCircleAll(transform.position, 60);
            foreach(Collider2D collider in nearbyColliders)
            {
                if (collider.GetComponent<Ship>() != null)
                {
                    Ship s = collider.GetComponent<Ship>();
                    if (s != Attacker)
                    {
                        if (Vector2.Angle((collider.transform.position - transform.position), Attacker.transform.up)<15)
                        {
                            // Negating the signed angle from the led target direction to the
                            // ship's up axis gives the angle from up to the target.
                            transform.Rotate(0, 0, -Vector2.SignedAngle((collider.transform.position+(Vector3)s.rigid.velocity*.3f - transform.position), Attacker.transform.up));
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Paused shots sleep; charged shots detach from the ship and fly; uncharged shots sleep, stay
    /// at the attacker's offset and charge.
    /// </summary>
    protected virtual void Update()
    {
        if (GetComponent<SpriteRenderer>() != null)
        {
            GetComponent<SpriteRenderer>().color = GetColorOfDamage(_Damage);
        }
        if (!Core.Main.Paused) {
            if (Charged)
            {
                if (GetComponent<Rigidbody2D>() != null)
                {
                    GetComponent<Rigidbody2D>().WakeUp();
                    // Velocity is reset every frame to Speed along the current facing, so the shot
                    // keeps a constant speed and direction.
                    GetComponent<Rigidbody2D>().velocity = Speed * transform.up;
                    transform.SetParent(null);
                }
                LifeTime -= Time.deltaTime;
                if (LifeTime < 0)
                {
                    Death();
                }
            }
            else
            {
                if (GetComponent<Rigidbody2D>() != null)
                {
                    GetComponent<Rigidbody2D>().Sleep();
                }
                // The player's own non-child shots charge while the slot's fire button is held;
                // all other shots charge for their ChargeTime and then release by themselves.
                bool CurrentPlayer = false;
                if (Attacker is Ship)
                {
                    if ((Attacker as Ship).Passengers.Passengers[0] == PlayerController.Main.person)
                    {
                        if (!Child)
                        {
                            CurrentPlayer = true;
                        }
                    }
                }
                
                if (CurrentPlayer)
                {
                    if (PlayerController.Main.HoldFire[WeaponNum])
                    {

                        if (_ChargeTime <= ChargeTime)
                        {
                            // Grows by Damage per LengthCharge seconds, so a full charge reaches
                            // about Damage. Example: Damage 30, LengthCharge 2, 0.5 s held adds
                            // 7.5.
                            _Damage += Damage * Time.deltaTime / LengthCharge;
                        }
                        // Ray and gravitational shots are not moved back to the offset.
                        if (type != WeaponType.Ray && type != WeaponType.Gravitational)
                        {
                            transform.position = Attacker.transform.position + Attacker.transform.rotation * diff;
                        }
                    }
                    else
                    {
                        ChargeTime += 1;
                        Charged = true;

                        // The fraction uses ChargeTime after the increment above: ChargeTime 3
                        // becomes 4, so 1 s of charging keeps a quarter of LifeTime.
                        if (Weap.LifeDependsOnCharge)
                        {
                            LifeTime *= Mathf.Clamp(_ChargeTime / ChargeTime, 0, 1);
                        }
                        // Passes the remaining lifetime plus 0.02 s to StartReload.
                        if (Weap.ReloadDependsOnLifetime)
                        {
                            Weap.StartReload(LifeTime + 0.02f);
                        }
                        else
                        {
                            Weap.StartReload();
                        }
                    }
                }
                else
                {

                    if (_ChargeTime <= ChargeTime)
                    {
                        _Damage += Damage * Time.deltaTime / LengthCharge;
                    }
                    else
                    {
                        Charged = true;
                        // Here _ChargeTime has passed ChargeTime, so the clamp yields 1 and
                        // LifeTime is unchanged.
                        LifeTime *= Mathf.Clamp(_ChargeTime / ChargeTime, 0, 1);
                        Weap.StartReload();
                    }
                    if (type != WeaponType.Ray && type != WeaponType.Gravitational)
                    {
                        transform.position = Attacker.transform.position + Attacker.transform.rotation * diff;
                    }
                }
                _ChargeTime += Time.deltaTime;
            }
        }
        else
        {
            if (GetComponent<Rigidbody2D>() != null)
            {
                GetComponent<Rigidbody2D>().Sleep();
            }
        }
    }
    public virtual void Death()
    {
        if (Explosion != null)
        {
            Instantiate(Explosion, transform.position, Quaternion.identity);
        }
        Destroy(this.gameObject);

    }
    /// <summary>
    /// Damage divided by 100 picks the gradient point: 0 red, 25 yellow, 50 magenta, 75 green, 100
    /// cyan, with values outside the range clamped to the end keys. The gradient is rebuilt on each
    /// call.
    /// </summary>
    public static Color GetColorOfDamage(float Damage)
    {
        Gradient g = new Gradient();
        GradientColorKey[] colorKey = new GradientColorKey[5];
        colorKey[0].color = Color.red;
        colorKey[0].time = 0.0f;
        colorKey[1].color = Color.yellow;
        colorKey[1].time = 0.25f;
        colorKey[2].color = Color.magenta;
        colorKey[2].time = 0.5f;
        colorKey[3].color = Color.green;
        colorKey[3].time = 0.75f;
        colorKey[4].color = Color.cyan;
        colorKey[4].time = 1.0f;

        GradientAlphaKey[] alphakeys = new GradientAlphaKey[2];
        alphakeys[0].alpha = 1.0f;
        alphakeys[0].time = 1.0f;
        alphakeys[1].alpha = 1.0f;
        alphakeys[1].time = 1.0f;
        g.SetKeys(colorKey, alphakeys);
        return g.Evaluate((Damage / 100));
    }
}
