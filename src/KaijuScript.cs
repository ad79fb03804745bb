/*
 * Tracks the player's health from trigger contacts. A monster weapon costs 20 points unless the
 * dino is mid-attack, and coins and health flasks restore 20. Every change goes to the HealthBar
 * and is announced through EventManager. When health is exactly zero after a contact, it fires the
 * death event, shows the game-over text, starts the death animation and, three seconds later,
 * opens the pause menu through LevelManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KaijuScript : MonoBehaviour
{
    public int maxHealth = 100;
    public int currentHealth;
    public HealthBar healthBar;
    public  GameObject GameOverTextObject;
    public GameObject LevelManager;

    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        GameOverTextObject.SetActive(false);
        // Health starts full, and the bar's maximum is set to match.
        currentHealth = maxHealth;
        healthBar.SetMaxHealth(maxHealth);
        anim = GetComponent<Animator>();
        EventManager.TriggerEvent<KaijuSpawnEvent, Vector3>(transform.position);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void Awake()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MonsterWeapon")
        {
            
            // While in the Dino Attack state, the dino takes no weapon damage.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Dino Attack"))
            {
                takeDamage(20);
            }

        }
        if (other.tag == "Coin" | other.tag == "HealthFlask")
        {
            EventManager.TriggerEvent<CoinEvent, Vector3>(transform.position);
            // Disabling the collider at once stops the same pickup from triggering again on later
            // frames.
            other.GetComponent<Collider>().enabled = false;
            addHealth(20);
            // Only flasks carry HealthFlaskController. Coins still grant health but just lose
            // their collider here.
            if (other.gameObject.GetComponent<HealthFlaskController>() != null)
            {
                
                other.gameObject.GetComponent<HealthFlaskController>().Collect();
            }
        }
        // Tests for exactly zero after every contact, once per death. Starting from 100, five
        // unblocked hits of 20 reach 0.
        if(currentHealth == 0 && !anim.GetBool("isDead"))
        {
            EventManager.TriggerEvent<KaijuDiesEvent, Vector3>(transform.position);
            GameOverTextObject.SetActive(true);
            anim.SetBool("isDead", true);
            StartCoroutine("PauseAfterDelay");
        }
     
    }
    private IEnumerator PauseAfterDelay()
    {
        // Waits three seconds of scaled time so the death animation can play before the pause menu
        // sets timeScale to 0.
        yield return new WaitForSeconds(3);   
        this.LevelManager.GetComponent<LevelManager>().ShowPauseMenu();
    }
    void takeDamage(int points)
    {
        EventManager.TriggerEvent<KaijuHurtEvent, Vector3>(transform.position);
        currentHealth -= points;
        healthBar.SetHealth(currentHealth);
    }
    void addHealth(int points)
    {
        EventManager.TriggerEvent<KaijuGainLifeEvent, Vector3>(transform.position);
        currentHealth = Mathf.Min(currentHealth + points, maxHealth);
        healthBar.SetHealth(currentHealth);
    }
   
}
