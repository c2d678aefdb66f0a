/*
 * Picks an image and hands its bytes and a string to a callback.
 */
using System;
using Dorveza.Core.Definition.Enums;

namespace Dorveza.Core.Definition.Interfaces
{
    public interface IImagePicker
	{
		void PickImage(Action<byte[], string> onPicked, ImageSource source = ImageSource.Auto);
	}
}
