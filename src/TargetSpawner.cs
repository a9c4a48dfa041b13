/*
 * Once SetWords has given it a question's answers, spawns a pair of answer targets every cooldown
 * seconds, one at each side limit, each steered toward its own point. A random pick decides which
 * target gets the first word, which is the one marked correct; the other target gets the second
 * word. Each spawn also clears the text in the question's blanks.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetSpawner : MonoBehaviour
{
    public GameObject target;
    public Transform rightLimit;
    public Transform leftLimit;
    public Transform rightTarget;
    public Transform leftTarget;
    [Range(1, 15)]
    public float cooldown = 8;
    float timer;
    string[] words;
    public PlaneGameManager manager;
    bool wordsSetted; // Wait to words NOT be a problem
    // Start is called before the first frame update
    void Awake()
    {
        // Only two answer slots exist, so SetWords can copy in at most two answers.
        words = new string[] { "", "" };
        timer = cooldown - 1;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if(timer >= cooldown && wordsSetted)
        {
            foreach(var t in manager.AnswersTextList)
            {
                t.text = "";
            }
            GameObject left = Instantiate(target, new Vector3(rightLimit.position.x, 0, transform.position.z), target.transform.rotation);
            GameObject right = Instantiate(target, new Vector3(leftLimit.position.x, 0, transform.position.z), target.transform.rotation);

            left.GetComponent<Target>().SetTargetPosition(rightTarget);
            right.GetComponent<Target>().SetTargetPosition(leftTarget);

            // The float range ends at 1.999, so the cast gives 0 or 1.
            int winner = (int)Random.Range(0.0f, 1.999f);

            left.GetComponent<Target>().SetLabel(words[winner]);
            right.GetComponent<Target>().SetLabel(words[(winner + 1) % 2]);

            if(winner == 0)
            {
                left.GetComponent<Target>().SetCorrect(true);
            }
            else
            {
                right.GetComponent<Target>().SetCorrect(true);
            }

            timer = 0;
        }
    }

    public void SetWords(string[] w)
    {
        wordsSetted = true;
        w.CopyTo(words, 0);
        // Setting the timer one second short of the cooldown makes the first pair appear one
        // second after a new question.
        timer = cooldown - 1;
    }
}
