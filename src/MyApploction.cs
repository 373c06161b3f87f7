/*
 * Package name that ApplicationCheck logs as unset while it still equals "test".
 */
using UnityEngine;

public class MyApploction  {

    public static string packageName="test";
}
