/*
 * Lists two toast lengths, Short and Long, for callers to choose.
 */
using UnityEngine;

namespace com.garlefen.androidnativeplugin
{
	public enum ToastTimeLength {
		Short,
		Long
	}
}
