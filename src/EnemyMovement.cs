/*
 * Chases the player by handing the player's position to a NavMeshAgent every frame, and turns the
 * agent off while isStatic is set. Moving and Turning instead steer through the base Mover's Move
 * and Turn.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class EnemyMovement : Mover
{
    public float speed=2;
    [HideInInspector]
    public bool isStatic;

    Animator ac;
    GameObject player;
    NavMeshAgent nav;
    void Awake()
    {
        Init();
        ac = GetComponent<Animator>();
        player = GameObject.FindWithTag(TagMaskController.LstTag.Player.ToString());
        nav = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isStatic==false)
        {
            // The agent is switched back on before SetDestination, because a disabled agent cannot
            // take a destination.
            nav.enabled = true;
            nav.SetDestination(player.GetComponent<Transform>().position);
        }
        else
        {
            nav.enabled = false;
        }

    }
    
    void FixedUpdate()
    {
    }
    
    void Moving()
    {
        // Scaling by frame time makes speed units per second: at speed 2 the enemy covers 2 units
        // each second.
        Vector3 movement = transform.forward * speed * Time.deltaTime;
        Move(movement);
        ac.SetBool("enemyMoving", true);
    }

    void Turning()
    {
        Vector3 lookAt=player.GetComponent<Transform>().position;
        Turn(lookAt);
    }
}
