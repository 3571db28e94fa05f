/*
 * Shows number popups under the HP_pool parent by passing text and a value to each copy's
 * _02_Sakura component. Plain popups come from a queue of inactive Sakura copies filled in Awake.
 * ReUse takes one out and activates it, or makes a new copy when the queue is empty. Cri, Cure and
 * Poison instantiate their own prefabs on every call. Recovery queues and hides whatever object it
 * is given.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _01_ClickSakura : MonoBehaviour
{
    public GameObject HP_pool;
    public GameObject PoisonHP;
    public GameObject CureHP;
    public GameObject CriHP;
    public GameObject Sakura;

    /// <summary>
    /// Read only in Awake, so later changes do not resize the queue.
    /// </summary>
    public int initailsize = 5; // 物件池的數量 
    private Queue<GameObject> _pool = new Queue<GameObject>(); // 建立物件池，Queue 先進先出 FIFO
    void Awake()
    {
        for (int i = 0; i < initailsize; i++) // 初始化總數至 對象物件池裡 
        {
            GameObject sakura = Instantiate(Sakura);
            sakura.transform.SetParent(HP_pool.transform);
            _pool.Enqueue(sakura);
            sakura.SetActive(false);
        }
    }
    public void ReUse(string F, Vector3 position, int BloodText)
    {
        // With the default of 5, a sixth call with no Recovery in between takes the else branch.
        if (_pool.Count > 0)
        {
            GameObject sakura = _pool.Dequeue();
            sakura.transform.SetParent(HP_pool.transform);
            sakura.transform.position = position;
            sakura.GetComponent<_02_Sakura>().Rewrite("<size=15>" + F + "</size>", BloodText);
            sakura.SetActive(true);
        }
        else
        {
            GameObject go = Instantiate(Sakura);
            go.transform.SetParent(HP_pool.transform);
            go.transform.position = position;
            go.GetComponent<_02_Sakura>().Rewrite("<size=15>" + F + "</size>", BloodText);
        }
    }
    //暴擊
    public void Cri(string F, Vector3 G_position, int BloodText)
    {
        GameObject NEWCri = Instantiate(CriHP, G_position, transform.rotation);
        NEWCri.transform.SetParent(HP_pool.transform);
        NEWCri.GetComponent<_02_Sakura>().Rewrite("<size=15>" + F + "</size>", BloodText);

    }
    //治療
    public void Cure(Vector3 G_position, int BloodText)
    {
        GameObject NEWCure = Instantiate(CureHP, G_position, transform.rotation);
        NEWCure.transform.SetParent(HP_pool.transform);

        // Cure calls Rewrite2 with the value alone, while Poison passes an empty label.
        NEWCure.GetComponent<_02_Sakura>().Rewrite2(BloodText);
    }
    //中毒
    public void Poison(Vector3 G_position, int BloodText)
    {
        GameObject NEWPoison = Instantiate(PoisonHP, G_position, transform.rotation);
        NEWPoison.transform.SetParent(HP_pool.transform);
        NEWPoison.GetComponent<_02_Sakura>().Rewrite(string.Empty, BloodText);
    }
    //回收
    public void Recovery(GameObject recovery)
    {
        _pool.Enqueue(recovery);
        recovery.SetActive(false);
    }

}
