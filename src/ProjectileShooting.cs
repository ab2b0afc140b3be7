/*
 * Fires a bullet from firePoint every delay seconds along the shooter's local right axis, and
 * stops firing for good once the wall check circle overlaps whatIsWall.
 */
using System.Collections;
using UnityEngine;

public class ProjectileShooting : MonoBehaviour
{
    public float speed, delay;

    private bool wallDetect;
    public float wallCheckRadius;
    public Transform wallCheck;
    public LayerMask whatIsWall;

    public Transform firePoint;
    public GameObject bullet;

    void Start()
    {
        // Started by name so that StopCoroutine with the same string can end it; nothing restarts
        // it afterwards.
        StartCoroutine("Shoot");
    }

    void Update()
    {
        wallDetect = Physics2D.OverlapCircle(wallCheck.position, wallCheckRadius, whatIsWall);
        if (wallDetect == true)
        {
            StopCoroutine("Shoot");
        }
    }

    IEnumerator Shoot()
    {
        while (true)
        {
            yield return new WaitForSeconds(delay);
            GameObject clone = Instantiate(bullet, firePoint.position, Quaternion.identity);
            clone.GetComponent<Rigidbody2D>().velocity = transform.right * speed;
        }
    }
}
