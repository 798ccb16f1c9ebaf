using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissileController : MonoBehaviour
{
    public GameObject explosion;
    public GameObject targetMark;

    // Paramètres ajustables par Unity
    public float explosionRadius;
    public float explosionAnimeDuree;
    public float destroyMissileTime;

    // Caractéristiques du missile mis à jour par l'objet lanceur
    [HideInInspector]
    public float damage;
    [HideInInspector]
    public Vector3 target;
    [HideInInspector]
    public float cruiseTime;

    private Rigidbody rb;
    private GameObject mark;

    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // Le missile s'incline vers le sol
        transform.Rotate(new Vector3(1, 0, 0));
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only the floor sets off the explosion; other triggers are ignored.
        if (other.tag.Equals(TagMaskController.LstTag.Floor.ToString()))
        {
            StartCoroutine(Explode());
        }
    }

    // Permet d'initialiser le mouvement du missile après sa création
    public void Launch(Vector3 target, float damage, float cruiseTime)
    {
        this.damage = damage; this.target = target; this.cruiseTime = cruiseTime;
        // Crée la marque à l'endroit de destination
        GameObject worldCanvas = GameObject.FindWithTag(TagMaskController.LstTag.WorldCanvas.ToString());
        mark = Instantiate(targetMark, new Vector3(target.x, 0, target.z), worldCanvas.transform.rotation, worldCanvas.transform);
        ParticleSystem[] rockets = GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem ps in rockets)
        {
            ps.Play();
        }

        // Le missile se tourne vers sa cible pour éviter de devoir gérer l'angle du projectile soit-même
        Vector3 destination = target - transform.position;
        Quaternion rotation = Quaternion.LookRotation(destination);
        transform.rotation = rotation;
        // Vecteur de mouvement du projectile selon la distance à parcourir et le temps de croisière choisi
        Vector2 xzDest = new Vector2(destination.x, destination.z);
        float dist = xzDest.magnitude; // On mesure la distance à parcourir parallèlement à la surface
        float velocity = dist / cruiseTime;
        // coef reduces to 1 / cruiseTime, so cruiseTime must be positive and the target must not
        // lie straight below, or dist is zero and coef becomes NaN.
        float coef = velocity / dist;
        float gravity = Mathf.Abs(Physics.gravity.y); // Pour éviter que le projectile ne s'enfonce dans le sol
        // Example: a target 20 units away with cruiseTime 4 gives velocity 5 and coef 0.25, so the
        // horizontal speed covers the distance in 4 seconds; the upward part reaches the target's height then.
        Vector3 movement = new Vector3(xzDest.x * coef, destination.y * coef + gravity * cruiseTime / 2, xzDest.y * coef);
        // Le missile est soumis à la physique
        rb.isKinematic = false;
        // VelocityChange sets the speed directly, whatever the missile's mass.
        rb.AddForce(movement, ForceMode.VelocityChange);
    }

    // Lance la coroutine de fin de mission du missile
    public IEnumerator Explode()
    {
        Destroy(mark); // Nettoyage de la marque
        // Affichage de l'effet d'exposion
        GameObject expl = Instantiate(explosion, transform.position, Quaternion.Euler(-90, 0, 0));
        expl.GetComponent<ParticleSystem>().Play();
        // Informer toute cible proche qu'elle a été touchée
        LayerMask collisionMask = LayerMask.GetMask(TagMaskController.LstMask.Shootable.ToString());
        Collider[] colliders = Physics.OverlapSphere(GetComponent<Transform>().position, explosionRadius, collisionMask);
        foreach(Collider hitCollider in colliders)
        {
            // An object with several colliders in range takes the damage once per collider;
            // colliders without Health are skipped.
            Health health = hitCollider.GetComponent<Health>();
            if (health) health.Damage(damage); // Retrait des points correspondant aux dégâts du missile
        }
        // The missile lives explosionAnimeDuree plus destroyMissileTime seconds after impact.
        yield return new WaitForSeconds(explosionAnimeDuree);
        Destroy(expl); // Retrait de l'explosion du jeu après l'affichage de l'animation
        yield return new WaitForSeconds(destroyMissileTime);
        Destroy(gameObject); // Retrait du missile du jeu après l'affichage de l'animation d'explosion
    }
}
