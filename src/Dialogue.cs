/*
 * Builds integer ids for a question's lines and, when not mono, three answer branches, packing
 * dayCode, character, question index, branch and line into each number.
 */
using UnityEngine;

public struct Dialogue
{
    public bool mono; //false if response
    public int[] question;
    public int[][] answer; //use when m = false
    public Dialogue(bool mono, int character, int index_q, int[] indexes, int dayCode)
    {
        this.mono = mono;
        question = new int[indexes[0]];

        for (int k = 0; k < question.Length; k++)
        {
            // Character 1, index_q 2, k 0, dayCode 0 gives 20012000.
            question[k] = dayCode + 20000000 + character * 10000 + index_q * 1000 + k;
        }

        if (!mono)
        {
            answer = new int[3][];
            for (int i = 0; i < answer.Length; i++)
            {
                answer[i] = new int[indexes[i + 1]];
                for (int j = 0; j < answer[i].Length; j++)
                {
                    answer[i][j] = dayCode + 30000000 + character * 10000 + index_q * 1000 + i * 100 + j;
                }
            }
        }

        else
        {
            // Mono gets an empty array, not null.
            answer = new int[0][];
        }
    }
}
