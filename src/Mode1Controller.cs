/*
 * Runs one round of the character scene. After a 3 second delay it hides the help, flies in the
 * Start banner and spawns 26 characters two seconds apart, then flies in the Finish banner and
 * builds the results panel. Meanwhile sparks arc over the rainbow, the castle grows for 62 seconds
 * and cloud layers keep swelling outward until 70 seconds after load. startStop picks the next
 * stage from the banner's name, and each character is set up through a Stato message.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Mode1Controller : MonoBehaviour
{
    [SerializeField] private Transform[] startPos;
    [SerializeField] private GameObject chara;
    private int charIndex;
    public List<int> charIndexes;
    [SerializeField] private GameObject start;
    [SerializeField] private GameObject finish;
    [SerializeField] private GameObject help;
    private bool isStart = false;
    private float startTime = 3f;

    public GameObject frame;
    public Transform charContainer;
    public CharController cC;
    public Sprite[] frameSprite;
    public GameObject charPanel1;
    public GameObject charPanel2;

    [SerializeField] private GameObject rainbow;
    [SerializeField] private GameObject sparkle;
    [SerializeField]
    private Vector3[] froms;
    [SerializeField]
    private Vector3[] deses;

    public GameObject castle;

    [SerializeField] private GameObject cloudBG;
    [SerializeField] private GameObject cloudBGPrefab;
    [SerializeField] private Vector3 Direction;

    void Start()
    {
        charIndexes = new List<int>();
        Invoke("init", startTime);
        StartCoroutine(spawnSpark());
        StartCoroutine(castleBigger());
        biggerCloud();

        if (GameObject.Find("AdsBanner") != null)
        {
            GameObject.Find("AdsBanner").SendMessage("DrawAd");
        }

        if (GameObject.Find("GA") != null)
        {
            GameObject.Find("GA").SendMessage("LogScreen");
        }

    }

    private void init()
    {
        help.SetActive(false);
        StartCoroutine(startStop(start));
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            help.SetActive(false);
        }
    }

    /// <summary>
    /// The spawning takes 26 × 2 = 52 seconds, plus one more before the Finish banner. sp is also
    /// the destinations index inside CharController, so that array must be at least as long as
    /// startPos.
    /// </summary>
    private IEnumerator spawnChar()
    {
        while (charIndex < 26)
        {
            GameObject c = Instantiate(chara) as GameObject;
            int sp = UnityEngine.Random.Range(0, startPos.Length);
            c.transform.position = startPos[sp].position;
            int[] p = { sp, charIndex };
            c.SendMessage("Stato", p);
            charIndex++;
            yield return new WaitForSeconds(2f);
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(startStop(finish));
    }

    public void Back()
    {
        Application.LoadLevel("UISubMenu");
    } public void Next()
    {
        Application.LoadLevel("UIPlay2");
    }

    public void rePlay()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Builds one frame per frameSprite and takes the same index from cC.charSounds and
    /// cC.charSprites, so both must be at least as long as frameSprite.
    /// </summary>
    private void GameOver()
    {
        charPanel1.SetActive(true);
        charPanel2.SetActive(true);

        int charCount = 0;
        for (int i = 0; i < frameSprite.Length; i++)
        {
            GameObject fr = Instantiate(frame) as GameObject;
            fr.audio.clip = cC.charSounds[i];
            fr.GetComponent<Image>().sprite = frameSprite[i];
            // charCount walks charIndexes in step with i, so the list must be ascending. With {2,
            // 5}, frames 2 and 5 show their character; with {5, 2}, frame 5 matches first and
            // index 2 is never reached again.
            if ((charIndexes.Count > 0) && (charCount < charIndexes.Count))
            {
                if (i == charIndexes[charCount])
                {
                    GameObject c = fr.transform.Find("Char").gameObject;
                    c.SetActive(true);
                    c.GetComponent<Image>().sprite = cC.charSprites[i];
                    charCount++;
                }
            }
            // fr is declared inside the loop, so each listener plays its own frame.
            fr.GetComponentInChildren<Button>().onClick.AddListener(() => HitChar(fr));

            // Setting parent keeps world scale, so local scale is reset to 1 to match the
            // container.
            fr.transform.parent = charContainer;
            fr.transform.localScale = new Vector3(1, 1, 1);
        }


    }

    private void HitChar(GameObject go)
    {
        go.audio.Play();
        go.GetComponent<Animator>().SetTrigger("Hit");
    }

    private IEnumerator floatingMove(GameObject cl)
    {

        Vector3 des = new Vector3((cl.transform.position.x + cl.transform.position.x * 2f), -6f, -2f);
        Vector3 currentPos = cl.transform.position;
        SpriteRenderer cs = cl.GetComponent<SpriteRenderer>();

        float time = 3f;
        float currentTime = 0f;

        while (cl.transform.localScale.x < 2f)
        {
            cl.transform.position = Vector3.Lerp(currentPos, des, currentTime / time);
            cl.transform.localScale = Vector3.Lerp(new Vector3(0.4f, 0.4f, 1f), new Vector3(2f, 2f, 1f), currentTime / time);

            Color c = cs.color;
            c.a += (0.6f * Time.deltaTime);
            cs.color = c;
            currentTime += Time.deltaTime;
            yield return null;
        }

        Destroy(cl);
    }

    /// <summary>
    /// The banner travels from (0, 1.5, 3) to (0, -3, -10) while scaling from 0.2 to 1.2 over 2.5
    /// seconds. The loop ends when scale.x reaches 1.2, which the clamped lerp gives at exactly 2.5
    /// seconds.
    /// </summary>
    private IEnumerator startStop(GameObject ss)
    {
        Vector3 des = new Vector3(0f, -3f, -10f);
        Vector3 currentPos = new Vector3(0f, 1.5f, 3f);

        float time = 2.5f;
        float currentTime = 0f;

        while (ss.transform.localScale.x < 1.2f)
        {
            ss.transform.position = Vector3.Lerp(currentPos, des, currentTime / time);
            ss.transform.localScale = Vector3.Lerp(new Vector3(0.2f, 0.2f, 1f), new Vector3(1.2f, 1.2f, 1f), currentTime / time);

            currentTime += Time.deltaTime;
            yield return null;
        }

        // The banner must be named exactly "Start" or "Finish" for the round to advance; it is
        // destroyed either way.
        if (ss.name.Equals("Start"))
        {
            StartCoroutine(spawnChar());
        } 
        else if (ss.name.Equals("Finish")) 
        {
            GameOver();
        }
        Destroy(ss);
    }

    private IEnumerator spawnSpark()
    {
        while (true)
        {
            GameObject spark = Instantiate(sparkle) as GameObject;
            spark.transform.parent = rainbow.transform;
            // froms and deses are paired by index, so froms must be at least as long as deses.
            int i = UnityEngine.Random.Range(0, deses.Length);
            StartCoroutine(moveSpark(spark, deses[i], froms[i]));
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.5f));
        }
    }

    private IEnumerator moveSpark(GameObject spark, Vector3 des, Vector3 from)
    {
        // The straight path keeps from.x and only changes y, while the sine term bows x out by
        // bending.x and back again. From (0, 0) to (2, 4), x peaks at 2 at the 2 second midpoint
        // and returns to 0 at y = 4. Positions are local to the rainbow.
        Vector3 bending = des - from;
        des.x = from.x;
        float time = 4.0f;
        float currentTime = 0f;

        while (currentTime < time)
        {
            Vector3 currentPos = Vector3.Lerp(from, des, currentTime / time);
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01(currentTime / time) * Mathf.PI);
     

            spark.transform.localPosition = currentPos;
            spark.transform.localScale = Vector3.Lerp(new Vector3(0.1f, 0.1f, 1f), new Vector3(0.45f, 0.45f, 1f), 1f);

            currentTime += Time.deltaTime;
            yield return null;
        }

        Destroy(spark);
    }

    private IEnumerator castleBigger()
    {
        // The castle grows from 0.15 to 1.4 over 62 seconds. That is close to the 61 seconds from
        // load to the results panel (3 + 2.5 + 52 + 1 + 2.5).
        float time = 62f;
        float currentTime = 0f;
        do
        {
            castle.transform.localScale = Vector3.Lerp(new Vector3(0.15f, 0.15f, 1f), new Vector3(1.4f, 1.4f, 1f), currentTime / time);
            currentTime += Time.deltaTime;
            yield return null;
        } while (currentTime < time);
    }


    /// <summary>
    /// Each existing child is first shrunk to 1/2.5 of its scale, and cloudBigger receives that
    /// reduced scale.
    /// </summary>
    private void biggerCloud()
    {
        for (int i = 0; i < cloudBG.transform.childCount; i++)
        {
            cloudBG.transform.GetChild(i).transform.localScale /= 2.5f;
            StartCoroutine(cloudBigger(cloudBG.transform.GetChild(i).gameObject, cloudBG.transform.GetChild(i).transform.localScale));
        }

        StartCoroutine(cloudAround());
    }
    
    /// <summary>
    /// A child of original scale S starts here at S / 2.5 / 3 = S / 7.5. Each second it gains 1.6
    /// times that starting scale, so after 20 seconds it is about 33 × S / 7.5 = 4.4 S when
    /// destroyed.
    /// </summary>
    private IEnumerator cloudBigger(GameObject cloud, Vector3 desScale)
    {
        Vector3 oriScale = cloud.transform.localScale / 3f;
        cloud.transform.localScale = oriScale; 

        Vector3 oriPos = cloud.transform.localPosition;
        oriPos = new Vector3(UnityEngine.Random.Range(oriPos.x - .5f, oriPos.x + .5f), UnityEngine.Random.Range(oriPos.y - .5f, oriPos.y + .5f), 0);
        cloud.transform.localPosition = oriPos;

        // Direction.x is multiplied by 1.2 to 1.4, and Direction.y is divided by 2 to 2.2 with its
        // sign flipped. Clouds right of the local origin flip x, so the two sides drift as mirror
        // images, moving speed / 1.5 ≈ 0.27 times direction per second.
        Vector3 direction = new Vector3((Direction.x * UnityEngine.Random.Range(1.2f, 1.4f)), -(Direction.y/UnityEngine.Random.Range(2f, 2.2f)), 0);
        if (oriPos.x > 0)
        {
            direction.x = -direction.x;
        }

        desScale *= 2.5f;
        float time = 20f;
        float currentTime = 0f;
        float speed = .4f;
        
        do
        {

            cloud.transform.localScale += oriScale * (speed * 4) * Time.deltaTime;
            cloud.transform.localPosition += direction * speed / 1.5f * Time.deltaTime;

            currentTime += Time.deltaTime;
            yield return null;
        } while (currentTime < time);
        Destroy(cloud);
    }

    /// <summary>
    /// The first layer appears at 2.5 seconds, then one every 2.8 to 3.5 seconds, and each layer's
    /// z offset grows by 0.1. The time check runs before each wait, so the last layer can arrive
    /// shortly after 70 seconds.
    /// </summary>
    private IEnumerator cloudAround()
    {
        float z = .1f;
        yield return new WaitForSeconds(2.5f);
        spawnCloudLayer(z);
        z += .1f;
        while (Time.timeSinceLevelLoad < 70)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(2.8f, 3.5f));
            spawnCloudLayer(z);
            z += .1f;
        }
    }

    private void spawnCloudLayer(float z)
    {
        GameObject obj = Instantiate(cloudBGPrefab) as GameObject;
        // The new layer copies the original's parent and scale so its children line up with it.
        // Parenting keeps world position, and only z is then shifted by the layer offset.
        obj.transform.parent = cloudBG.transform.parent;
        obj.transform.localScale = cloudBG.transform.localScale;
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, (obj.transform.localPosition.z + z));

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).transform.localScale /= 2.5f;
            StartCoroutine(cloudBigger(obj.transform.GetChild(i).gameObject, obj.transform.GetChild(i).transform.localScale));
        }
    }
}
