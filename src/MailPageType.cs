/*
 * Lists two mail pages; inbox has value zero, so it is the default.
 */
using UnityEngine;

public enum MailPageType
{
    inbox,
    systemMail,

}
