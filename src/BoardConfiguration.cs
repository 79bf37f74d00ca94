/*
 * Serializable holder for two integer board speed settings.
 */
using System;
using UnityEngine;

[Serializable]
public class BoardConfiguration {
    public int FadeOutSpeed = 5;
    public int QuedaSpeed = 400;
}
