/*
 * Declares one empty UnityEvent<Vector3> subclass per game sound event. The classes add no
 * members. AudioEventManager and the kaiju controller pass them as type arguments to
 * EventManager's generic listen and trigger calls, with the Vector3 carrying the world position of
 * the sound. System.Serializable lets Unity serialize fields of these types.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class PlantRustleEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class KaijuFootstepEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class KaijuLandsEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class KaijuSpawnEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class KaijuDiesEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class KaijuAttackEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class KaijuGainLifeEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class KaijuHurtEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class StopperSlidingEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class DogHurtEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class DogDeathEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class ButtonPressEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class FlappingWingsEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class VictoryEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class WorldTiltEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class Level1DoorSlamEvent: UnityEvent<Vector3>{}

[System.Serializable]
public class CoinEvent: UnityEvent<Vector3>{}
