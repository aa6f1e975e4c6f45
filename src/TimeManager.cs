/*
 * Forwards Unity's per-frame Update to every method added to OnUpdate; the most recently woken
 * instance becomes Instance.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    private static TimeManager _instance;

    public static TimeManager Instance { get { return _instance; } }


    public delegate void mUpdate();

    public mUpdate OnUpdate;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (OnUpdate != null)
        {
            OnUpdate();
        }
    }
}
