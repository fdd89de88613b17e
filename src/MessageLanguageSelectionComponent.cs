/*
 * Language selection popup; all behaviour comes from MessageComponentAbstract.
 */
using UnityEngine;

public class MessageLanguageSelectionComponent : MessageComponentAbstract {

}
