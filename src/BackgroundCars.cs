using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Animates three background cars. Start records their positions and hides them. Then, every 2 to 6
/// whole seconds, it picks a random car and tweens it from its start to Destination. Each finished
/// drive schedules the car's hiding 2 seconds later and the next drive, so only one chain of drives
/// runs.
/// </summary>
public class BackgroundCars : MonoBehaviour
{
    private Transform m_Destination;
    private List<TweenPosition> m_Cars = new List<TweenPosition>();
    private List<Vector3> m_StartPositions = new List<Vector3>();

    void Start()
    {
        m_Destination = transform.Find("Destination");
        m_Cars.Add(transform.Find("BGCar1").GetComponent<TweenPosition>());
        m_Cars.Add(transform.Find("BGCar2").GetComponent<TweenPosition>());
        m_Cars.Add(transform.Find("BGCar3").GetComponent<TweenPosition>());
        for (int i = 0; i < m_Cars.Count; i++)
        {
            m_StartPositions.Add(m_Cars[i].transform.position);
            m_Cars[i].gameObject.SetActive(false);
        }
        // Random.Range with ints excludes the upper bound, so the delay is 2 to 6 seconds.
        Invoke("RandomCarDrive", UnityEngine.Random.Range(2, 7));
    }

    void RandomCarDrive()
    {
        int rand = UnityEngine.Random.Range(0, m_Cars.Count);
        m_Cars[rand].from = m_StartPositions[rand];
        m_Cars[rand].to = m_Destination.position;
        m_Cars[rand].onFinished = delegate ()
        {
            StartCoroutine(DelayedDeactivation(m_Cars[rand].gameObject, 2f));
            Invoke("RandomCarDrive", UnityEngine.Random.Range(2, 7));
        };
        m_Cars[rand].Reset();
        m_Cars[rand].enabled = true;
        m_Cars[rand].gameObject.SetActive(true);
    }

    IEnumerator DelayedDeactivation(GameObject g, float time)
    {
        yield return new WaitForSeconds(time);
        // Hides the car only if its tween was not restarted by a new drive during the wait.
        if (!g.GetComponent<TweenPosition>().enabled)
            g.SetActive(false);
    }
}
