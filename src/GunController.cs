/*
 * Fires the player's guns. Each FixedUpdate calls Shoot, which raycasts from the camera through
 * aimObject. A hit enables auto-fire for one second, and during it the guns fire in rotation at
 * most once per SwitchRate. Rage mode fires on every physics step. Update points the current gun
 * at the last hit point. IncreaseRage fills a meter; after 100 calls, rage lasts five seconds
 * while the bar drains. Nothing runs while GameManager is not playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunController : MonoBehaviour
{
    public HWRWeaponSystem.WeaponLauncher[] Guns;

    private bool Shooting;
    private int indexGun;
    private float timeTemp;
    /// <summary>
    /// Outside rage, at most one shot per 0.05 seconds.
    /// </summary>
    private float SwitchRate = 0.05f;

    private MouseLooking mouseLook;
    public Transform aimObject;
    public LayerMask enemyLayer;

    //rage mode
    public Color colorRage;
    private int rageCount;
    private int rageMax = 100;
    public Camera playerCam;
    public Image rageBar;

    public bool isRageMode;
    private float maxTimeRage = 5;
    private float timeRage;

    //Gun movement
    public GunAimSmallPart[] aimParts;

    private Vector3 lastRotateDegree;

    private GameObject curTarget;
    private Vector3 targetHitPos;

    private bool isAutoShoot;
    private float timeAutoShoot;
    /// <summary>
    /// Auto-fire lasts this long after the latest hit. Each new hit sets the countdown back to
    /// full.
    /// </summary>
    private float minTimeAutoShoot = 1;

    //aimObject
    private float curAimObjScale = 1f;

    // Use this for initialization
    void Start()
    {
        mouseLook = gameObject.GetComponent<MouseLooking>();
        timeTemp = Time.time;

        lastRotateDegree = transform.eulerAngles;
    }

    void Update()
    {
        if (!GameManager._instance.playing)
            return;

        //auto shoot
        if (curTarget != null)
        {
            // Uses the hit point from the most recent raycast.
            Guns[indexGun].transform.rotation = Quaternion.LookRotation(targetHitPos - Guns[indexGun].transform.position);
        }
    }

    void FixedUpdate()
    {
        if (!GameManager._instance.playing)
            return;
        
        Shoot();

        if(timeAutoShoot > 0)
        {
            timeAutoShoot -= Time.fixedDeltaTime;
            if (timeAutoShoot <= 0)
            {
                isAutoShoot = false;
                aimObject.localScale = new Vector3(1f, 1f, 1f); 
            }
        }

        //RageMode
        if (timeRage > 0)
        {
            timeRage -= Time.fixedDeltaTime;
            // Shows the remaining rage time; 2.5 s of 5 fills half the bar.
            SetRageBar(timeRage / maxTimeRage);

            if (timeRage <= 0)
            {
                isRageMode = false;
                SetRageBar(0);
                SetRageBarColor(Color.white);
            }
        }
	}

    public void IncreaseRage()
    {
        // No rage is gained while rage mode is active.
        if (isRageMode)
            return;
        
        rageCount++;
        // For example, 25 of 100 fills a quarter of the bar.
        SetRageBar(rageCount * 1f / rageMax);

        if (rageCount >= rageMax)
        {
            GoRageMode();
        }
    }

    public void GoRageMode()
    {
        rageCount = 0;
        isRageMode = true;
        timeRage = maxTimeRage;

        SetRageBar(1);
        SetRageBarColor(colorRage);
        ScreenBorderFX.instance.ShowRageFx(5);
    }

    void SetRageBar(float amount)
    {
        if (rageBar != null)
        {
            rageBar.fillAmount = amount;
        }
    }

    void SetRageBarColor(Color color)
    {
        if (rageBar != null)
        {
            rageBar.color = color;
        }
    }

    void SpreadOutSmallParts()
    {
        for (int i = 0; i < aimParts.Length; i++)
        {
            aimParts[i].OnSpreadOut();
        }
    }

    bool IsHaveTarget()
    {
        // Casting through aimObject's screen position follows the reticle as the player sees it,
        // up to 200 units, on enemy layers only.
        Ray ray = playerCam.ScreenPointToRay(playerCam.WorldToScreenPoint(aimObject.position));
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 200f, enemyLayer))
        {
            curTarget = hit.collider.gameObject;
            targetHitPos = hit.point;
            return true;
        }
        else
        {
            curTarget = null;
            return false;
        }
    }

    /// <summary>
    /// The bounds may come in either order and are inclusive: IsBetweenRange(5, 10, 0) swaps them
    /// to 0..10 and returns true.
    /// </summary>
    bool IsBetweenRange(float x, float down, float up)
    {
        if (down > up)
        {
            float tmp = up;
            up = down;
            down = tmp;
        }
        return x >= down && x <= up;
    }

    public void Shoot()
    {
        float rate = isRageMode ? 0f: SwitchRate;
        if (Time.time > timeTemp + rate)
        {
            // Fires before the raycast, so the shot that first spots a target waits for the next
            // interval.
            if (isAutoShoot || isRageMode)
            {
                Guns[indexGun].Shoot();
                SpreadOutSmallParts();
                indexGun++;
            }

            if (IsHaveTarget())
            {
                isAutoShoot = true;
                timeAutoShoot = minTimeAutoShoot;
            }

            timeTemp = Time.time;
        }
        // The wrap runs on every call, so indexGun stays valid. With two guns, fire alternates 0,
        // 1, 0.
        if (indexGun >= Guns.Length)
        {
            indexGun = 0;
        }
    }
}
