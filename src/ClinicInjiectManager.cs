/*
 * Drives a syringe animation. Awake raises the piston to y 50 and fills the potion. Init(true)
 * jumps straight to the injected state. InjectPotion, run as a coroutine, tweens the piston to y
 * 20 over one second while draining the potion to just below 0.2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClinicInjiectManager : MonoBehaviour {

    [SerializeField]
    private Image piston;
    [SerializeField]
    private Image potion;

    private float LocalPos = 50.0f;

    void Awake() {
        piston.transform.localPosition = new Vector3(piston.transform.localPosition.x, LocalPos, piston.transform.localPosition.z);
        potion.fillAmount = 1;
    }

    public void Init(bool pStatus) {
        if (pStatus) {
            piston.transform.localPosition = new Vector3(piston.transform.localPosition.x, 20, piston.transform.localPosition.z);
            potion.fillAmount = 0.2f;
        }
    }

    public IEnumerator InjectPotion() {

        float time = 1f;

        CCAction.MoveLocalY(piston.gameObject, 20, time);


        // At 0.8 per second, draining from 1 to 0.2 takes about one second, in step with the
        // piston tween.
        while (potion.fillAmount >= 0.2f) {
        
            potion.fillAmount -= Time.deltaTime * 0.8f;
            yield return new WaitForEndOfFrame();
        }
    }
}
