// Small working replacement for the weapon plug-in's launcher (HWRWeaponSystem): Shoot() fires a
// hitscan shot along the launcher's forward on its target layer, sends "OnShoot" to its own object
// and "Hit" with a DamagePack of PlayerData.BulletDamage to what it hits, with both sounds.
using EVROVIA;
using UnityEngine;

namespace HWRWeaponSystem
{
    public class WeaponLauncher : MonoBehaviour
    {
        public LayerMask TargetLayer;
        public float Distance = 200;
        public AudioClip SoundGun;
        public AudioClip SoundHit;

        public void Shoot()
        {
            GameObjMsgUtils.SendMsg(gameObject.GetInstanceID(), "OnShoot", null);
            SoundManager.Instance.PlaySfxBulletFire(SoundGun, transform.position);
            RaycastHit hit;
            if (Physics.Raycast(transform.position, transform.forward, out hit, Distance, TargetLayer))
            {
                DamagePack pack = new DamagePack();
                pack.Damage = GameManager.GetPlayerData().BulletDamage;
                pack.direction = transform.forward;
                pack.normal = -transform.forward;
                GameObjMsgUtils.SendMsg(hit.collider.gameObject.GetInstanceID(), "Hit", pack);
                SoundManager.Instance.PlaySfxBulletHit(SoundHit, hit.point);
            }
        }
    }
}
