/*
 * Plays positional sound effects in response to game events. Awake builds one UnityAction<Vector3>
 * per handler, OnEnable registers each with EventManager under its event class, and OnDisable
 * removes those same instances, so the manager hears events only while enabled. Most handlers
 * spawn a fresh copy of eventSound3DPrefab at the event position, set its clip and distance range,
 * and play it; that copy destroys itself once silent. Four sounds instead keep one cached copy and
 * replay it only after it has stopped, so rapid repeats never overlap.
 */
using UnityEngine;
using UnityEngine.Events;

public class AudioEventManager : MonoBehaviour
{
    /// <summary>
    /// Template for every sound object. It must carry an EventSound3D whose audioSrc is set, and a
    /// handler uses it only when that handler's own clip is assigned.
    /// </summary>
    public EventSound3D eventSound3DPrefab;
    /// <summary>
    /// Each clip gates its handler: when a clip is unassigned, Unity's bool conversion makes the
    /// check false and that event stays silent.
    /// </summary>
    public AudioClip plantRustleAudio;
    public AudioClip kaijuHurtAudio;
    public AudioClip kaijuFootstepAudio;
    public AudioClip kaijuLandsAudio;
    public AudioClip kaijuSpawnAudio;
    public AudioClip kaijuDiesAudio;
    public AudioClip kaijuGainLifeAudio;
    public AudioClip KaijuAttackAudio;
    public AudioClip StopperSlidingAudio;
    public AudioClip DogHurtAudio;
    public AudioClip DogDeathAudio;
    public AudioClip ButtonPressAudio;
    public AudioClip FlappingWingsAudio;
    public AudioClip VictoryAudio;
    public AudioClip WorldTiltAudio;
    public AudioClip Level1DoorSlamAudio;
    public AudioClip CoinAudio;
    /// <summary>
    /// The delegates are kept in fields so that OnDisable can pass StopListening the very instances
    /// that OnEnable registered.
    /// </summary>
    private UnityAction<Vector3> plantAudioListener;
    private UnityAction<Vector3> CoinEventListener;
    private UnityAction<Vector3> kaijuFootstepEventListener;
    private UnityAction<Vector3> kaijuLandsEventListener;
    private UnityAction<Vector3> kaijuDiesEventListener;
    private UnityAction<Vector3> kaijuHurtEventListener;
    private UnityAction<Vector3> kaijuGainLifeEventListener;
    private UnityAction<Vector3> kaijuSpawnEventListener;
    private UnityAction<Vector3> KaijuAttackEventListener;
    private UnityAction<Vector3> StopperSlidingEventListener;
    private UnityAction<Vector3> DogHurtEventListener;
    private UnityAction<Vector3> DogDeathEventListener;
    private UnityAction<Vector3> ButtonPressEventListener;
    private UnityAction<Vector3> FlappingWingsEventListener;
    private UnityAction<Vector3> VictoryEventListener;
    private UnityAction<Vector3> WorldTiltEventListener;
    private UnityAction<Vector3> Level1DoorSlamEventListener;
    
    
    /// <summary>
    /// Cached sound objects for the four sounds that must not overlap. After such an object
    /// destroys itself on going silent, Unity's overloaded == reports the field as null, so the
    /// next event creates a fresh object at that event's position.
    /// </summary>
    private EventSound3D level1DoorSlam;
    private EventSound3D StopperSliding;
    private EventSound3D footSteps;
    
    private EventSound3D plantRustle;
    

    /// <summary>
    /// Unity calls Awake before OnEnable, so these delegates already exist when they are
    /// registered.
    /// </summary>
    void Awake()
    {
        CoinEventListener = new UnityAction<Vector3> (CoinEventHandler);
        kaijuFootstepEventListener = new UnityAction<Vector3>(kaijuFootstepEventHandler);
        kaijuLandsEventListener = new UnityAction<Vector3>(kaijuLandsEventHandler);
        kaijuSpawnEventListener = new UnityAction<Vector3>(kaijuSpawnEventHandler);
        kaijuDiesEventListener = new UnityAction<Vector3>(kaijuDiesEventHandler);
        kaijuHurtEventListener = new UnityAction<Vector3>(kaijuHurtEventHandler);
        KaijuAttackEventListener = new UnityAction<Vector3>(KaijuAttackEventHandler);
        kaijuGainLifeEventListener = new UnityAction<Vector3>(KaijuGainEventHandler);
        StopperSlidingEventListener = new UnityAction<Vector3>(StopperSlidingEventHandler);
        DogHurtEventListener = new UnityAction<Vector3>(DogHurtEventHandler);
        DogDeathEventListener = new UnityAction<Vector3>(DogDeathEventHandler);
        ButtonPressEventListener = new UnityAction<Vector3>(ButtonPressEventHandler);
        FlappingWingsEventListener = new UnityAction<Vector3>(FlappingWingsEventHandler);
        VictoryEventListener = new UnityAction<Vector3>(VictoryEventHandler);
        WorldTiltEventListener = new UnityAction<Vector3>(WorldTiltEventHandler);
        Level1DoorSlamEventListener = new UnityAction<Vector3>(Level1DoorSlamEventHandler);
        plantAudioListener = new UnityAction<Vector3>(PlantRustleHandler);
        
        
    }

    void Start()
    {

    }

    /// <summary>
    /// Registration happens here rather than in Start, so it is undone and redone with each disable
    /// and enable. The kaiju raises its spawn event from its own Start. With both objects in the
    /// loaded scene, this OnEnable runs first, so that event is heard.
    /// </summary>
    void OnEnable()
    {
        // A single try covers every call. If one registration throws, the exception is logged, and
        // the registrations after it are skipped, so those events stay silent while the earlier
        // ones still work.
        try{
            EventManager.StartListening<PlantRustleEvent, Vector3> (plantAudioListener);
            EventManager.StartListening<KaijuHurtEvent, Vector3> (kaijuHurtEventListener);
            EventManager.StartListening<KaijuGainLifeEvent, Vector3> (kaijuGainLifeEventListener);
            EventManager.StartListening<KaijuFootstepEvent, Vector3> (kaijuFootstepEventListener);
            EventManager.StartListening<KaijuLandsEvent, Vector3> (kaijuLandsEventListener);
            EventManager.StartListening<KaijuDiesEvent, Vector3> (kaijuDiesEventListener);
            EventManager.StartListening<KaijuSpawnEvent, Vector3> (kaijuSpawnEventListener);
            EventManager.StartListening<KaijuAttackEvent, Vector3> (KaijuAttackEventListener);
            EventManager.StartListening<StopperSlidingEvent, Vector3> (StopperSlidingEventListener);
            EventManager.StartListening<DogHurtEvent, Vector3> (DogHurtEventListener);
            EventManager.StartListening<DogDeathEvent, Vector3> (DogDeathEventListener);
            EventManager.StartListening<ButtonPressEvent, Vector3> (ButtonPressEventListener);
            EventManager.StartListening<FlappingWingsEvent, Vector3> (FlappingWingsEventListener);
            EventManager.StartListening<VictoryEvent, Vector3> (VictoryEventListener);
            EventManager.StartListening<WorldTiltEvent, Vector3> (WorldTiltEventListener);
            EventManager.StartListening<Level1DoorSlamEvent, Vector3> (Level1DoorSlamEventListener);
            EventManager.StartListening<CoinEvent, Vector3> (CoinEventListener);

        }catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    /// <summary>
    /// Removes the same seventeen listeners that OnEnable adds, one for each event class, so a
    /// disabled manager plays nothing.
    /// </summary>
    void OnDisable () {
        EventManager.StopListening<PlantRustleEvent, Vector3> (plantAudioListener);
        EventManager.StopListening<KaijuHurtEvent, Vector3> (kaijuHurtEventListener);
        EventManager.StopListening<KaijuGainLifeEvent, Vector3> (kaijuGainLifeEventListener);
        EventManager.StopListening<KaijuFootstepEvent, Vector3> (kaijuFootstepEventListener);
        EventManager.StopListening<KaijuLandsEvent, Vector3> (kaijuLandsEventListener);
        EventManager.StopListening<KaijuSpawnEvent, Vector3> (kaijuSpawnEventListener);
        EventManager.StopListening<KaijuDiesEvent, Vector3> (kaijuDiesEventListener);
        EventManager.StopListening<KaijuAttackEvent, Vector3> (KaijuAttackEventListener);
        EventManager.StopListening<StopperSlidingEvent, Vector3> (StopperSlidingEventListener);
        EventManager.StopListening<DogHurtEvent, Vector3> (DogHurtEventListener);
        EventManager.StopListening<DogDeathEvent, Vector3> (DogDeathEventListener);
        EventManager.StopListening<ButtonPressEvent, Vector3> (ButtonPressEventListener);
        EventManager.StopListening<FlappingWingsEvent, Vector3> (FlappingWingsEventListener);
        EventManager.StopListening<VictoryEvent, Vector3> (VictoryEventListener);
        EventManager.StopListening<WorldTiltEvent, Vector3> (WorldTiltEventListener);
        EventManager.StopListening<Level1DoorSlamEvent, Vector3> (Level1DoorSlamEventListener);
        EventManager.StopListening<CoinEvent, Vector3> (CoinEventListener);
        
    }

    /// <summary>
    /// Cached-sound pattern. The object is created only on the first event, or on the first event
    /// after the previous object destroyed itself. It stays where that event happened, so while it
    /// plays, later rustles elsewhere still sound from the old spot.
    /// </summary>
    void PlantRustleHandler(Vector3 worldPos)
    {
        if (plantRustleAudio)
        {
            // Setup runs only at creation; a live cached object keeps its clip and its 5 to 100
            // distance range.
            if(plantRustle == null) {
            plantRustle = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            plantRustle.audioSrc.clip = plantRustleAudio;
            plantRustle.audioSrc.minDistance = 5f;
            plantRustle.audioSrc.maxDistance = 100f;  
            }
            // Events that arrive while the clip is playing are ignored rather than restarting it.
            // For example, a rustle 0.2 s into a 1 s clip is simply dropped.
            if (!plantRustle.audioSrc.isPlaying)
            {
                plantRustle.audioSrc.Play();
            }
        }
    }

    /// <summary>
    /// One-shot pattern: every event gets its own object, so overlapping hurts play together. Each
    /// is at full volume within 5 units, attenuates out to 100, and is removed by EventSound3D when
    /// it ends.
    /// </summary>
    void kaijuHurtEventHandler(Vector3 worldPos)
    {
        if (kaijuHurtAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = kaijuHurtAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            // Play must start within this same call, because EventSound3D destroys the object on
            // any Update where its source isn't playing.
            soundObj.audioSrc.Play();
        }
    }

    /// <summary>
    /// Same one-shot pattern as kaijuHurtEventHandler with its own clip. The DogHurt, DogDeath,
    /// ButtonPress, FlappingWings, Victory, WorldTilt, Coin and Dies handlers follow it too.
    /// </summary>
    void KaijuAttackEventHandler(Vector3 worldPos)
    {
        if (KaijuAttackAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = KaijuAttackAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }

    void KaijuGainEventHandler(Vector3 worldPos)
    {
        if (kaijuGainLifeAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = kaijuGainLifeAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }
    /// <summary>
    /// Same cached pattern as PlantRustleHandler: a sliding sound keeps playing from where the
    /// first slide event happened, and slide events that arrive during it are dropped.
    /// </summary>
    void StopperSlidingEventHandler(Vector3 worldPos)
    {
        if (StopperSlidingAudio)
        {
            if(StopperSliding == null) {
            StopperSliding = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            StopperSliding.audioSrc.clip = StopperSlidingAudio;
            StopperSliding.audioSrc.minDistance = 5f;
            StopperSliding.audioSrc.maxDistance = 100f;  
            }
            if (!StopperSliding.audioSrc.isPlaying)
            {
                StopperSliding.audioSrc.Play();
            }
        }
    }

    void DogHurtEventHandler(Vector3 worldPos)
    {
        if (DogHurtAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = DogHurtAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }

    void DogDeathEventHandler(Vector3 worldPos)
    {
        if (DogDeathAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = DogDeathAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }

    void ButtonPressEventHandler(Vector3 worldPos)
    {
        if (ButtonPressAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = ButtonPressAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }

    void FlappingWingsEventHandler(Vector3 worldPos)
    {
        if (FlappingWingsAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = FlappingWingsAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }

    void VictoryEventHandler(Vector3 worldPos)
    {
        if (VictoryAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = VictoryAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }

    void WorldTiltEventHandler(Vector3 worldPos)
    {
        if (WorldTiltAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = WorldTiltAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }

    /// <summary>
    /// Cached pattern again, so a slam that arrives while the previous slam is still playing is
    /// dropped.
    /// </summary>
    void Level1DoorSlamEventHandler(Vector3 worldPos)
    {
        if (Level1DoorSlamAudio)
        {
            if(level1DoorSlam == null) {
            level1DoorSlam = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            level1DoorSlam.audioSrc.clip = Level1DoorSlamAudio;
            // Both distances are 1, unlike the 5 and 100 used by every other handler, so this
            // source's rolloff begins and ends at 1 unit.
            level1DoorSlam.audioSrc.minDistance = 1f;
            level1DoorSlam.audioSrc.maxDistance = 1f;  
            }
            if (!level1DoorSlam.audioSrc.isPlaying)
            {
                level1DoorSlam.audioSrc.Play();
            }
        }
    }

    /// <summary>
    /// One-shot: simultaneous coin events each get their own sound, unlike in the cached handlers.
    /// </summary>
    void CoinEventHandler(Vector3 worldPos)
    {
        if (CoinAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = CoinAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }

    void kaijuDiesEventHandler(Vector3 worldPos)
    {
        if (kaijuDiesAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = kaijuDiesAudio;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }
    /// <summary>
    /// The kaiju controller raises this event from its Start, passing its own position.
    /// </summary>
    void kaijuSpawnEventHandler(Vector3 worldPos)
    {
        if (kaijuSpawnAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = kaijuSpawnAudio;
            // Only spawn, lands and footsteps override volume, setting it to 0.6; the rest keep
            // whatever volume the prefab sets.
            soundObj.audioSrc.volume = 0.6f;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }

    /// <summary>
    /// One-shot with volume 0.6, matching spawn; repeated landings overlap rather than being
    /// dropped.
    /// </summary>
    void kaijuLandsEventHandler(Vector3 worldPos)
    {
        if (kaijuLandsAudio)
        {
            EventSound3D soundObj = Instantiate(eventSound3DPrefab, worldPos, Quaternion.identity);
            soundObj.audioSrc.clip = kaijuLandsAudio;
            soundObj.audioSrc.volume = 0.6f;
            soundObj.audioSrc.minDistance = 5f;
            soundObj.audioSrc.maxDistance = 100f;  
            soundObj.audioSrc.Play();
        }
    }

    /// <summary>
    /// Cached pattern applied to footsteps. The kaiju raises this event only while moving on the
    /// ground and at most once per 300 ms, and steps that arrive while the clip still plays are
    /// dropped. With events a little over 300 ms apart, a 500 ms clip therefore plays on every
    /// second step. The sound stays where the step that created its object happened, even as the
    /// kaiju walks on.
    /// </summary>
    void kaijuFootstepEventHandler(Vector3 pos)
    {
        if (kaijuFootstepAudio)
        {
            if(footSteps == null) {
                footSteps = Instantiate(eventSound3DPrefab, pos, Quaternion.identity);
                footSteps.audioSrc.clip = kaijuFootstepAudio;
                footSteps.audioSrc.minDistance = 5f;
                footSteps.audioSrc.maxDistance = 100f; 
                footSteps.audioSrc.volume = 0.6f; 
            }
            if (!footSteps.audioSrc.isPlaying)
            {
                footSteps.audioSrc.Play();
            }
        }
    }

}
