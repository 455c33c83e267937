/*
 * Declares a UI form with no behaviour of its own.
 */
using UnityEngine;
using DG.Tweening;

public class PersonalInformationForm : UIFormLogic {

}
