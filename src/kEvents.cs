/*
 * Keeps the viewer's list of event receivers. kEvents registers itself in k.events in Awake, and
 * AddToReceivers appends one entry per call without checking for duplicates, so an object added
 * twice is listed twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MessageSendingMethod
{
	Send,
	Broadcast,
	Upwards
}

// An object that receives the viewer's event messages, and how it is reached.
[Serializable]
public class EventReceiver
{
	public GameObject gameObject;
	public MessageSendingMethod method;
	public bool requireReceiver;
}

[Serializable]
public class kEvents : MonoBehaviour
{
	public List<EventReceiver> receivers = new List<EventReceiver>();

	public virtual void Awake()
	{
		k.events = this;
	}

	public virtual void AddToReceivers(GameObject receiver, MessageSendingMethod method, bool requireReceiver)
	{
		receivers.Add(new EventReceiver { gameObject = receiver, method = method, requireReceiver = requireReceiver });
	}
}
