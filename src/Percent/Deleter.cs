/*
 * On Awake, deletes all PlayerPrefs, the image cache, or both, depending on which of the two
 * inspector flags are set.
 */
using UnityEngine;

namespace Percent
{
    public class Deleter : MonoBehaviour
    {
        public bool playerPref;
        public bool imageCache;
        void Awake()
        {
            if(playerPref){
                PlayerPrefs.DeleteAll();
            }

            if(imageCache){
                ImageTool imageTool = new ImageTool();
                imageTool.deleteAllCache();
            } 

        }
    }
}
