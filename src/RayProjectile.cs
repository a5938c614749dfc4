/*
 * A charged beam weapon drawn with a LineRenderer instead of a moving body. Start fixes a random
 * sideways offset and attaches the beam to the attacking ship, and each Update either shows a
 * zero-length beam while charging or extends the beam and raycasts along it, damaging and pushing
 * the first Entity hit and cutting the line short there. Charging state, damage and reload come
 * from the Projectile base class.
 */
using System.Collections.Generic;
using UnityEngine;

public class RayProjectile : Projectile
{
    public SFXSource Charging, Fire;
    public LayerMask colliders;
    private float dispersionX;
    private float dispersionY;
    private Vector3 targetPoint;
    private Vector3 currPoint;

    /// <summary>
    /// Collisions are ignored; the beam deals damage only through the raycast in Update.
    /// </summary>
    public override void OnCollisionEnter2D(Collision2D col)
    {
        return;
    }

    public override void Start()
    {
        // Each offset is a random value from 0 up to ScatterAngle, fixed for the beam's life; only
        // dispersionX is used to bend the beam sideways.
        dispersionX = Random.value * GetComponent<Projectile>().ScatterAngle;
        dispersionY = Random.value * GetComponent<Projectile>().ScatterAngle;
        if (Attacker != null && !Child)
            if (Attacker is Ship)
            {
                // Parenting to the attacking ship keeps the beam aligned with and moving with the
                // ship.
                transform.rotation = Attacker.transform.rotation;
                transform.SetParent(Attacker.transform);
            }
        LengthCharge = ChargeTime;
        // Weapons with no charge time are charged at once, take their full damage and start
        // reloading immediately.
        if (ChargeTime <= 0)
        {
            _Damage = Damage;
            Charged = true;
            Weap.StartReload();
        }
        // The end point starts at full range straight ahead.
        currPoint = transform.position + transform.up * Range;
        targetPoint = transform.position + transform.up * Range;
    }

    protected override void Update()
    {
        base.Update();
        var LR = GetComponent<LineRenderer>();
        Gradient gradTurnedOn = new Gradient();
        Gradient gradTurnedOnCharging = new Gradient();
        var COL = GetColorOfDamage(_Damage);

        GradientAlphaKey[] alphaKey = new GradientAlphaKey[2];
        alphaKey[0].alpha = 1.0f; alphaKey[0].time = 0.0f;
        alphaKey[1].alpha = 1.0f; alphaKey[1].time = 1.0f;

        GradientColorKey[] colorKey = new GradientColorKey[2];
        colorKey[0].color = COL; colorKey[0].time = 0.0f;
        colorKey[1].color = COL; colorKey[1].time = 1.0f;
        GradientColorKey[] colorKeyCharging = new GradientColorKey[2];
        colorKeyCharging[0].color = Color.white; colorKeyCharging[0].time = 0.0f;
        colorKeyCharging[1].color = COL; colorKeyCharging[1].time = 0.2f;

        gradTurnedOn.SetKeys(colorKey, alphaKey);
        gradTurnedOnCharging.SetKeys(colorKeyCharging, alphaKey);
        // Particles always use the charging gradient, white fading into the damage color over the
        // first fifth of their lifetime.
        ParticleSystem.ColorOverLifetimeModule colorOverLifetime = GetComponent<ParticleSystem>().colorOverLifetime;
        colorOverLifetime.color = new ParticleSystem.MinMaxGradient(gradTurnedOnCharging);
        if (Charged)
        {
            if (Fire != null)
            {
                Fire.Play();
            }
            targetPoint = transform.position + transform.up * Range + transform.right * dispersionX;
            var velocity = Vector3.zero;
            // The velocity starts at zero each frame, so the end point moves a fraction of the way
            // toward the target on every call.
            currPoint = Vector3.SmoothDamp(currPoint, targetPoint, ref velocity, 0.04f);
            LR.SetPosition(0,transform.position);
            LR.SetPosition(1, currPoint);
            LR.colorGradient = gradTurnedOn;
            List<RaycastHit2D> results = new List<RaycastHit2D>();
            ContactFilter2D filter = new ContactFilter2D();
            filter.SetLayerMask(colliders);
            // While paused the beam is still drawn but no raycast, damage or force is applied.
            if(!Core.Main.Paused)
                {if (Physics2D.Raycast(transform.position, currPoint - transform.position, filter, results, Range) > 0)
                {
                    foreach (var result in results)
                    {
                        // Colliders without an Entity parent are skipped; the first entry with one
                        // stops the loop and the beam end moves to its point.
                        if (result.collider.GetComponentInParent<Entity>() != null)
                        {
                            var hitEntity = result.collider.GetComponentInParent<Entity>();
                            // The attacker's own entity is not damaged, but reaching it still ends
                            // the beam there.
                            if (hitEntity != Attacker)
                                if (hitEntity is Requestable)
                                {
                                    (hitEntity as Requestable).Request(new DamageRequest(_Damage * Time.deltaTime * 5, Attacker));
                                    // The push has magnitude _Damage along the beam direction,
                                    // scaled by frame time.
                                    hitEntity.AddForce((currPoint - transform.position).normalized * 10 * _Damage / 10, Time.deltaTime);
                                    if (Explosion != null)
                                    {
                                        var explosion = GameObject.Instantiate(Explosion, result.point, Quaternion.identity);
                                        explosion.transform.SetParent(hitEntity.transform);
                                    }
                                }
                            LR.SetPosition(1, result.point);
                            return;
                        }
                    }
                }
            }
            
        }
        else
        {
            // While charging, the end point is kept at full reach so the beam appears at full
            // length once charged, but the line is drawn with zero length.
            targetPoint = transform.position + transform.up * Range + transform.right * dispersionX;
            currPoint = transform.position + transform.up * Range + transform.right * dispersionX;
            LR.SetPosition(0, transform.position);
            LR.SetPosition(1, transform.position);
            LR.colorGradient = gradTurnedOn;
            if (Charging != null)
            {
                Charging.Play();
            }
        }
    }
}
