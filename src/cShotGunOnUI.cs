/*
 * Shows one gun display object at a time and keeps this element placed over a target. ShowGun maps
 * a gun kind to its assigned object, hides the previous one, repositions this element and
 * activates the new one.
 */
using UnityEngine;
using A;
using UnityEngine.UI;
using gun;

public class cShotGunOnUI : MonoBehaviour {
    public RectTransform TargetPosition;
    public Camera ScreenCamera;

    public GameObject SingleShoot;
    public GameObject DoubleShoot;
    public GameObject TripleShoot;
    public GameObject QuadraShoot;
    public GameObject PlasmaShoot;
    public GameObject SuperPlasmaShoot;
    public GameObject SlaveShoot;
    public GameObject ShurikenShoot;
    public GameObject ElectricShoot;
    public GameObject EnergyShoot;

    /// <summary>
    /// The object last activated by ShowGun, or null when none is shown.
    /// </summary>
    private GameObject currentGun;
    private RectTransform thisRectTranform;

    private void Start() {
        thisRectTranform = GetComponent<RectTransform>();
    }

    private void UpdateUiPosition() {
        if (thisRectTranform) {
            // TargetPosition's position is treated as screen coordinates; only x and y are taken,
            // so this element keeps its own depth. The null check covers calls made before Start.
            Vector3 worldPoint = ScreenCamera.ScreenToWorldPoint(TargetPosition.position);
            thisRectTranform.position = new Vector3(worldPoint.x, worldPoint.y, thisRectTranform.position.z);

        }
    }

    /// <summary>
    /// Unity calls this when the element's size changes, so the placement is redone on layout
    /// changes.
    /// </summary>
    private void OnRectTransformDimensionsChange() {
        UpdateUiPosition();
    }

    public void ShowGun(eGun selectedGun) {
        HideAnyGun();

        currentGun = eGunToPrefab(selectedGun);
        if (currentGun) {
            UpdateUiPosition();
            currentGun.SetActive(true);
        }
    }

    public void HideAnyGun() {
        if (currentGun) {
           currentGun.SetActive(false);
        }

        currentGun = null;
    }

    private GameObject eGunToPrefab(eGun gun) {
        switch (gun) {
            case eGun.Single:
                return SingleShoot;
            case eGun.Double:
                return DoubleShoot;
            case eGun.Triple:
                return TripleShoot;
            case eGun.Quadra:
                return QuadraShoot;
            case eGun.Plasma:
                return PlasmaShoot;
             case eGun.SuperPlasma:
                return SuperPlasmaShoot;
            case eGun.Slave:
                return SlaveShoot;
            case eGun.Shuriken:
                return ShurikenShoot;
            case eGun.Electric:
                return ElectricShoot;
            case eGun.Energy:
                return EnergyShoot;
        }

        // Kinds not listed fall back to the single-shot display. An unassigned field yields null,
        // and ShowGun then shows nothing.
        return SingleShoot;
    }
}
