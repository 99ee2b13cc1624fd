/*
 * Animates a heart-rate test panel. Awake parks the panel at x -150, empties the fill bar and
 * makes every heart transparent. PlayHeartRate runs as a coroutine: it slides the panel to x 150,
 * then for each heart in turn fills the bar once while growing and fading that heart in, playing a
 * sound twice along the way. Finally it slides the panel back to -150.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClinicHeartRateTestingManager : MonoBehaviour {

    public Image fg;
    public List<Image> heartList;
    public Transform trans;
    public float timeInterval = 1.5f;
    
    void Awake() {
        trans.localPosition = new Vector3(-150, -150);
        fg.fillAmount = 0;

        foreach (Image i in heartList) {
            CCTool.SetImageOpacity(i, 0);
        }
    }

    // Use this for initialization
    void Start () {
        
    }

    public IEnumerator PlayHeartRate() {

        CCAction.MoveLocalX(trans.gameObject, 150, 0.5f);
        yield return new WaitForSeconds(0.5f);

        // Each heart takes about 1.5 s. The bar gains deltaTime/1.5 per frame, so at 60 fps it
        // gains about 0.011 per frame and reaches 1 after roughly 90 frames. That matches the 1.5
        // s bounce scale running on the same heart.
        for (int i = 0; i < heartList.Count; i++) {

            heartList[i].transform.localScale = Vector3.one * 0.5f;
            CCAction.ScaleTo(heartList[i].gameObject, Vector3.one, 1.5f, LeanTweenType.easeOutBounce);
            int tSoundNUm = 0;
            while (fg.fillAmount < 1) {
                fg.fillAmount += Time.deltaTime / 1.5f;

                // The counter lets each sound fire only once per heart: first when the bar crosses
                // 0.1, then when it crosses 0.5.
                if (fg.fillAmount > 0.1f && tSoundNUm == 0) {
                    CCSound.Play("5.05");
                    tSoundNUm++;
                } else if (fg.fillAmount > 0.5f && tSoundNUm == 1) {
                    CCSound.Play("5.05");
                    tSoundNUm++;
                }
                CCTool.SetImageOpacity(heartList[i], heartList[i].color.a + Time.deltaTime / 1.5f);
                yield return new WaitForEndOfFrame();
            }
            tSoundNUm = 0;
            heartList[i].gameObject.SetActive(true);
            // Resetting the bar lets the next heart's loop start from empty; without it the while
            // condition would already be false for every later heart.
            fg.fillAmount = 0;
        }

        yield return new WaitForSeconds(0.5f);
        CCAction.MoveLocalX(trans.gameObject, -150, 0.5f);
        yield return new WaitForSeconds(0.5f);
    }

}
