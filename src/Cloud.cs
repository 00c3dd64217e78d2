/*
 * Every frame, each listed cloud moves left at its own speed. Once it passes x -8 it moves 16
 * units right, so a cloud at -8.1 reappears at 7.9.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public CloudInfo[] clouds;

    private void Update()
    {
        for(int i = 0; i < clouds.Length; i++)
        {
            clouds[i].myTrans.position += clouds[i].moveSpeed * Time.deltaTime * Vector3.left;
            if (clouds[i].myTrans.position.x < -8f)
                clouds[i].myTrans.position += new Vector3(16, 0, 0);
        }
    }
}


[System.Serializable]
public class CloudInfo
{
    public float moveSpeed;
    public Transform myTrans;
}
