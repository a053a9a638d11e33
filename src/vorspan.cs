/*
 * Lines up a set of sequence objects after a configured delay and slides this panel to a set
 * height with HOTween. Mouse releases are raycast: a hit on an object tagged nextButton slides the
 * sequence group one step left, and a hit on the play button spins that button and sends the panel
 * far upward. Two seconds after that, control goes back to the level config, which also starts its
 * music. The busy flag keeps a new transition from starting while one is marked as running.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class vorspan : MonoBehaviour {

    public levelConfig levelConfig;

    public float yheight;

    public float seqArrangeDistance;

    public GameObject seqGroup;

    public GameObject[] seqs;
    public GameObject playButton;

    public GameObject lastbutton;

    public int currentSeq = 0;
    public bool busy = false;

    public bool isActive = false;
    public float waitTillStart;

    // Use this for initialization
    public IEnumerator Start () {

        levelConfig = GameObject.FindWithTag("levelConfig").GetComponent<levelConfig>();

	yield return new WaitForSeconds(waitTillStart+0.5f);
        arrangeSeqs();
        vorspanActive();
        busy = false;
        isActive = true;

    }

    void arrangeSeqs(){
        for (int i = 0; i < seqs.Length;i++){
            // Sequence i is shifted right by i times the spacing; with a spacing of 10, the third
            // sequence ends up 20 units from where it started.
            seqs[i].gameObject.transform.position += new Vector3(seqArrangeDistance * i,0,0);
        }

    }

    void Update () {

        if (Input.GetMouseButtonUp(0)) {
            RaycastHit hit;
            Ray cursorRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(cursorRay, out hit)) {
                checkClick(hit);
            }
        }

    }

    void checkClick(RaycastHit hit){

        if (hit.collider.gameObject.tag == "nextButton"){
            StartCoroutine(nextSeq());
            return;
        }

        if (hit.collider.gameObject == playButton){
            if (busy == false) {
                StartCoroutine(vorspanDisable());
            }

            return;
        }
    }

    public void vorspanActive() {

        busy = true;

        // Keeps the local x and z and tweens only y to yheight, over half a second.
        Vector3 movePos = new Vector3(transform.localPosition.x, yheight, transform.localPosition.z);
        var slideProps = new TweenParms().Prop("localPosition", movePos, false).Ease(EaseType.EaseInOutCubic).Loops(1);
        HOTween.To(gameObject.transform, 0.5f, slideProps).Play();
    }

    public IEnumerator vorspanDisable() {
        busy = true;

        if (playButton != null){
            // The true flag makes this a relative spin of 180 degrees about y, added to the
            // current rotation.
            var playButtonAnim = new TweenParms().Prop("localRotation", new Vector3(0,180f,0),true).Ease(EaseType.EaseInOutCubic).Loops(1);
            HOTween.To(playButton.transform, 1.5f, playButtonAnim).Play();

        }

        // World-space target far above yheight; the tween waits 0.5 s, then takes 1 s.
        Vector3 newPos = new Vector3(transform.position.x, yheight + 8000,transform.position.z);
        var FallPropsUp = new TweenParms().Prop("position", newPos, false).Ease(EaseType.EaseInCubic).Loops(1).Delay(0.5f);
        HOTween.To(gameObject.transform, 1, FallPropsUp).Play();
	levelConfig = GameObject.FindWithTag("levelConfig").GetComponent<levelConfig>();
        // Two seconds covers the 0.5 s delay plus the 1 s rise before level actions are allowed
        // again.
        yield return new WaitForSeconds(2);
        isActive = false;
        levelConfig.AllowAction();
        StartCoroutine(levelConfig.activateMusic());

    }

    public IEnumerator nextSeq(){
        if (busy == false){
            busy = true;

            // At the last sequence nothing moves, but busy is still cleared.
            if (currentSeq != seqs.Length - 1){

                yield return new WaitForSeconds(0.1f);
                // Relative move of one spacing to the left, which brings the next sequence to
                // where the current one was shown.
                Vector3 newPos = new Vector3(- seqArrangeDistance, 0,0);
                var slideProps = new TweenParms().Prop("position", newPos, true).Ease(EaseType.EaseInOutCubic).Loops(1);
                HOTween.To(seqGroup.transform, 1, slideProps).Play();

                currentSeq += 1;

                yield return new WaitForSeconds(1);
                Debug.Log("doing nextseq");
            }


            busy = false;
        }

    }


    /// <summary>
    /// Only takes effect when run through StartCoroutine; the object is destroyed four seconds
    /// later.
    /// </summary>
    public IEnumerator destroyVorspan() {

        yield return new WaitForSeconds(4);

        Destroy(gameObject);

    }

}
