// Host example: the NoviceTeaching scene (the tutorial: ribbons to drag to their walls, a gift to drop on its box, a gift name to type).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>What an EventTrigger calls around a drag: on pointer down, and when the drag ends.</summary>
public class EventTrigger : MonoBehaviour
{
    /// <summary>
    /// Both events exist from construction, so listeners can be added right after `AddComponent`.
    /// </summary>
    public UnityEvent PointerDown = new UnityEvent();
    public UnityEvent EndDrag = new UnityEvent();

    void OnMouseDown() => PointerDown.Invoke();

    void OnMouseUp() => EndDrag.Invoke();
}

public static partial class Scenes
{
    static void NoviceTeaching()
    {
        var canvas = Obj("Canvas");
        canvas.AddComponent<Animator>();
        var teaching = canvas.AddComponent<NoviceTeaching>();
        var choose = canvas.AddComponent<ChooseScenes>();
        // The cast throws unless the new object's transform is a `RectTransform`.
        var grids = (RectTransform)Obj("Grids", canvas.transform).transform;
        var dragAudio = canvas.AddComponent<AudioSource>();

        // 1 west, 2 east: along x; 3 and 4: along y, up to the "south" wall and down to the "S" wall
        var walls = new[] { ("WallW", "PackageWallW", -300, 0), ("WallE", "PackageWallE", 300, 0), ("WallSouth", "PackageWallSouth", 0, 300), ("WallS", "PackageWallS", 0, -300) };
        // Ribbon n starts at `starts[n - 1]`, and its `Rib` image is placed at the same point.
        var starts = new[] { (-100, 0), (100, 0), (0, 100), (0, -100) };
        for (int n = 1; n <= 4; n++)
        {
            var wall = Obj(walls[n - 1].Item1, canvas.transform);
            wall.tag = walls[n - 1].Item2;
            // Walls 1 and 2 are tall (50 by 400), while walls 3 and 4 are wide (400 by 50).
            Box(wall, walls[n - 1].Item3, walls[n - 1].Item4, n <= 2 ? 50 : 400, n <= 2 ? 400 : 50);
            var rib = Add<Image>("Rib" + n, canvas.transform).gameObject;
            rib.transform.localPosition = new Vector3(starts[n - 1].Item1, starts[n - 1].Item2);
            var ribbon = Obj("Ribbon" + n, canvas.transform);
            ribbon.AddComponent<Image>();
            // All four ribbons share the tag "PackPaperV", whichever wall they belong to.
            ribbon.tag = "PackPaperV";
            Box(ribbon, starts[n - 1].Item1, starts[n - 1].Item2, 50, 50);
            var trigger = ribbon.AddComponent<EventTrigger>();
            // Ribbons 1 and 2 use `NewHardDrag`, and ribbons 3 and 4 use `NewHardDrag02`. Both get
            // the same fields and the hint animation "RibHint" + n.
            if (n <= 2)
            {
                var drag = ribbon.AddComponent<NewHardDrag>();
                (drag.Rib, drag.Grids, drag.DragAudio, drag.Canvas, drag.AnimName) = (rib, grids, dragAudio, canvas, "RibHint" + n);
                // Pressing calls `ThisNumber(n)`, so the drag knows which ribbon it is. Releasing
                // calls `OnDragExit`.
                trigger.PointerDown.AddPersistentListener(drag, nameof(NewHardDrag.ThisNumber), n);
                trigger.EndDrag.AddPersistentListener(drag, nameof(NewHardDrag.OnDragExit));
            }
            else
            {
                var drag = ribbon.AddComponent<NewHardDrag02>();
                (drag.Rib, drag.Grids, drag.DragAudio, drag.Canvas, drag.AnimName) = (rib, grids, dragAudio, canvas, "RibHint" + n);
                trigger.PointerDown.AddPersistentListener(drag, nameof(NewHardDrag02.ThisNumber), n);
                trigger.EndDrag.AddPersistentListener(drag, nameof(NewHardDrag02.OnDragExit));
            }
        }

        // the gift goes on the box
        var gift = Obj("Gift", canvas.transform);
        gift.AddComponent<Image>();
        gift.AddComponent<AudioSource>();
        gift.AddComponent<NewHardPackDrag>().Canvas = canvas;
        // The gift starts at (0, -500), and the "Pack" box waits 300 to its right.
        Box(gift, 0, -500, 100, 100);
        var box = Obj("PackBox", canvas.transform);
        box.tag = "Pack";
        Box(box, 300, -500, 200, 200);

        // the gift's name
        var talk = canvas.AddComponent<TalkSendGift>();
        talk.Canvas = canvas;
        var input = Add<InputField>("GiftName", canvas.transform);
        // One Text is both the input's text component and `SendGiftName`, so `CheckGiftName` sees
        // what was typed into the field.
        input.textComponent = talk.SendGiftName = Label("GiftNameText", input.transform);
        Btn("SendGiftName", canvas.transform, talk, nameof(TalkSendGift.CheckGiftName));

        // `global::` is needed because inside `Scenes` the name `NoviceTeaching` refers to the
        // scene method, not the component class.
        Btn("Jump", canvas.transform, teaching, nameof(global::NoviceTeaching.JumpNoviceTeacging));
        Btn("GoToMain", canvas.transform, teaching, nameof(global::NoviceTeaching.GoToMain));
        Btn("BackToMain", canvas.transform, choose, nameof(ChooseScenes.GoToGameMain));
    }
}
