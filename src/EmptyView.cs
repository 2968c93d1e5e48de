/*
 * A View with no behaviour beyond what View itself supplies.
 */
using UnityEngine.UI;

using Framework.EventSystems;

public class EmptyView : View
{
}
