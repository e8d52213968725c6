/*
 * Holds a tree, arm Animator, clip info and audio source; no behavior.
 */
using UnityEngine;

public class ChopTree : MonoBehaviour
{
    Tree tree;

    public Animator ArmsAnimations;
    AnimatorClipInfo[] m_CurrentClipInfo;

    AudioSource ChopAudioSource;
}
