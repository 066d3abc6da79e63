/*
 * When the player enters this trigger, calls Deactivate on each listed Question, destroying the
 * hint tables they spawned; a null list or null entries are skipped.
 */
using UnityEngine;

namespace HintTable
{
    public class DisableQuestion : MonoBehaviour
    {
        [SerializeField]
        [Header(
            "Выключает все таблички для данных вопросов"
            )]
        private Question[] questionList;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.tag.Equals("Player") && questionList != null)
            {
                foreach (Question q in questionList)
                {
                    if (q != null)
                    {
                        q.Deactivate();
                    }
                }
            }
        }
    }
}
