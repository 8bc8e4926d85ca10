/*
 * Contract for panel enter and exit animations. PanelManage waits on each returned coroutine.
 */
using UnityEngine;

public abstract class PanelActivAnimation : MonoBehaviour
{
	public abstract Coroutine StartActiving();
	public abstract Coroutine StartDeactiving();
}
