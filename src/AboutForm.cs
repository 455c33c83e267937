/*
 * A UI form logic class with no behavior beyond an empty constructor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AboutForm : UIFormLogic
{
    public AboutForm()
    {
        
    }
}
