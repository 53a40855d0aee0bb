/*
 * Subclasses SoundPreviewBase under this namespace without adding any members.
 */
using Framework;
using Framework.sound;

namespace Telrorex {
	public class SoundPreview : SoundPreviewBase {
	}
}
