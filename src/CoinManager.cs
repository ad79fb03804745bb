/*
 * Grows the exit as coins are collected. Start sets the exit's target to a tenth of its size and
 * subscribes to each coin, and each collected coin raises the target by a fixed step. Update eases
 * the exit toward that target.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    public GameObject Exit;
    public CoinController[] Coins;
    public float initialExitScale = 0.1f;
    public float step = 0.2f;
    public float resizeTime = 2f;


    private int numCoins;
    private int coinsCollected = 0;

    public bool trigger; // this is just for testing;

    private Vector3 scaleStep;
    private Vector3 targetScale;

    private float timeElapsed = 0f;
    public Level2Manager LevelManager;
    
    void Start()
    {
        numCoins = Coins.Length;
        scaleStep = Exit.transform.localScale*this.step;
        targetScale = Exit.transform.localScale*this.initialExitScale;
        foreach (var coin in Coins)
        {
            coin.OnCollected(this.CollectCoin);
        }

    }
    
    void CollectCoin()
    {
        this.coinsCollected++;
        LevelManager.IncrementPhaseThreeCoinCount();
        // The step is a fraction of the exit's starting size: with a starting scale of 1 and a
        // step of 0.2, a target of 0.1 becomes 0.3.
        targetScale = targetScale + this.scaleStep;
        timeElapsed = 0f;
    }

    void Update()
    {
        if (this.trigger)
        {
            CollectCoin();
            this.trigger = false;
        }
        
        if (!Exit.transform.localScale.Equals(targetScale))
        {
            this.timeElapsed += Time.deltaTime / this.resizeTime;
            Exit.transform.localScale = Vector3.Lerp(Exit.transform.localScale, targetScale, timeElapsed);
        }
    }
}
