/*
 * Fires bullets from shootingPoint along the player's facing and spends munitions held in
 * PlayerStats. Start loads 100 munitions. Update fires on Fire1 or Space while munitions remain,
 * and the ShotgunJoystick button switches between single and shotgun mode. A shot costs 1, and a
 * shotgun blast costs 4 for four pellets. Each shot shakes the camera through EZCameraShake.
 */
using UnityEngine;

//Using EasyCamerashake
using EZCameraShake;



public class PlayerShooting : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform shootingPoint;
    public float bulletSpeed = 10f;
    
    private PlayerStats playerStats;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any inspector value with 10.
        bulletSpeed = 10f;
        playerStats = GetComponent<PlayerStats>();
        // Start needs PlayerStats on this same object, and loads the starting munitions here.
        playerStats.SetMunitions(100);
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("Munitions: "+ playerStats.GetMunitions());
        if(playerStats.GetMunitions() > 0)
        {
            if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space))
            {
                Shoot();
            }
        }

        if (Input.GetButtonDown("ShotgunJoystick") )
        {
            // Toggles on each press, so the mode stays switched until the next press.
            playerStats.SetShotgunMode(!playerStats.GetShotgunMode());
        }
        
    }

    public void Shoot()
    {
        Vector3 bulletPosition = shootingPoint.position;
        if (playerStats.GetShotgunMode() == false)
        {
            SingleShot(bulletPosition);
        }
        else
        {
            ShotgunShot(bulletPosition);
        }
    }
    
    void SingleShot(Vector3 bulletPosition)
    {
        // Checked again here because Shoot is public and can be called without Update's test.
        if (playerStats.GetMunitions() <= 0) return;
        
        GameObject newBullet = Instantiate(bulletPrefab, bulletPosition, transform.rotation);
        Rigidbody bulletRB = newBullet.GetComponent<Rigidbody>();
        bulletRB.velocity = transform.forward * bulletSpeed;
        playerStats.SetMunitions(playerStats.GetMunitions() - 1);
        // The shotgun uses double the magnitude and roughness here, and a longer fade-out.
        CameraShaker.Instance.ShakeOnce(2f, 4f, 0.1f, 0.2f);
        Debug.Log("Single Shot fired");
        
    }

    private void ShotgunShot(Vector3 bulletPosition)
    {
        // With 1 to 3 munitions in shotgun mode, Update's test passes but this returns, so nothing
        // fires until the mode is switched.
        if (playerStats.GetMunitions() < 4) return;
        
        for (int i = 0; i < 4; i++)
        {
            GameObject newBullet = Instantiate(bulletPrefab, bulletPosition, transform.rotation);
            Rigidbody bulletRB = newBullet.GetComponent<Rigidbody>();
            // For i = 0 to 3 this gives -10°, -5°, 0° and 5° around the vertical axis.
            float pelletAngle= (i* 5f -10f); 
            bulletRB.velocity = (Quaternion.Euler(0, pelletAngle, 0) * transform.forward).normalized* bulletSpeed;
        }
        playerStats.SetMunitions(playerStats.GetMunitions() - 4);
        CameraShaker.Instance.ShakeOnce(4f, 8f, 0.1f, 0.4f);
        Debug.Log("Shotgun Shot fired");
    }
    
}
