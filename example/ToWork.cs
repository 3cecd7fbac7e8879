// Host example: the ToWork scene (three task boards, the wrapping task, its timer) and its prefabs (the topics, the success panel).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void ToWork()
    {
        var canvas = Obj("Canvas");
        var topic = canvas.AddComponent<ToWorkTopic>();
        var money = canvas.AddComponent<Money>();
        var choose = canvas.AddComponent<ChooseScenes>();
        canvas.AddComponent<AudioSource>();
        topic.Moneys = Obj("Moneys", canvas.transform);
        topic.MoneyText = Label("MoneyText", topic.Moneys.transform, "0").gameObject;
        money.NowMoney_Text = topic.MoneyText.GetComponent<Text>();
        Btn("GoToShop", canvas.transform, choose, nameof(ChooseScenes.GOTOShop));

        topic.PackUI = Obj("PackUI", canvas.transform);
        // PackUI starts hidden. Until something activates it, the engine here neither wakes its
        // children (GameTime, TopicInsLocal and the three buttons) nor finds them with
        // GameObject.Find.
        topic.PackUI.SetActive(false);
        topic.GameTime = Label("GameTime", topic.PackUI.transform, "1:00");
        topic.TopicInsLocal = Obj("TopicInsLocal", topic.PackUI.transform).transform;
        Btn("GiveUp", topic.PackUI.transform, topic, nameof(ToWorkTopic.GiveUpBtn));
        Btn("Pause", topic.PackUI.transform, topic, nameof(ToWorkTopic.PauseGame));
        Btn("Continue", topic.PackUI.transform, topic, nameof(ToWorkTopic.ContinueGame));

        topic.FailUI = Obj("FailUI", canvas.transform);
        topic.FailUI.SetActive(false);
        // Btn wires this button to LeaveSettlement. The button also gets a second persistent
        // listener that calls SetActive(false) on FailUI, so one click hides the panel as well.
        Btn("LeaveFail", topic.FailUI.transform, topic, nameof(ToWorkTopic.LeaveSettlement)).onClick.AddPersistentListener(topic.FailUI, "SetActive", false);

        // three task boards, each on a 10-minute wait once taken
        topic.TaskUI = Obj("TaskUI", canvas.transform);
        // Builds the boards Task0 to Task2. The array keeps the order of k, so TaskWorkTime[k] is
        // the WorkTime on board Task<k>.
        topic.TaskWorkTime = Enumerable.Range(0, 3).Select(k =>
        {
            // The board is made with no target or method. Its click is wired just below to its own
            // WorkTime's TakeTask, which the Accept button also calls.
            var board = Btn("Task" + k, topic.TaskUI.transform, null, null);
            var work = board.gameObject.AddComponent<WorkTime>();
            board.onClick.AddPersistentListener(work, nameof(WorkTime.TakeTask));
            (work.TaskUI, work.PackUI, work.Canvas) = (topic.TaskUI, topic.PackUI, canvas);
            // The labels carry the board index in their names, so GameObject.Find, which returns
            // the first match, can tell them apart.
            work.TimeText = Label("TimeText" + k, board.transform);
            work.Reward = Label("Reward" + k, board.transform).gameObject;
            work.Button = Btn("Accept" + k, board.transform, work, nameof(WorkTime.TakeTask)).gameObject;
            return work;
        }).ToArray();
    }

    /// <summary>Prefab/ToWork/SuccessUI, or a topic: one layout serves Topic0..Topic16.</summary>
    static GameObject ToWorkPrefab(string name) => name == "SuccessUI" ? SuccessPanel() : Topic(name);

    /// <summary>Four papers to drag to their walls (1 west, 2 east: along x; 3 south, 4 north: along y),
    /// and the marks that Submit's rays look for under the wrapped papers.</summary>
    static GameObject Topic(string name)
    {
        var task = new GameObject(name);
        var grids = (RectTransform)Obj("Grids", task.transform).transform;
        // Grids is 300 by 100, and this one RectTransform is handed to all four paper managers
        // below.
        grids.rect = new Rect(300, 100);
        var submitText = Label("SubmitText", task.transform);
        submitText.gameObject.AddComponent<Animator>();
        submitText.gameObject.AddComponent<AudioSource>();
        // Each entry is (paper x, paper y, wall tag, wall x, wall y). Papers 1 and 2 differ from
        // their walls only in x (260 against 60, 40 against 260). Papers 3 and 4 differ only in y
        // (20 against 200, 300 against 150).
        var papers = new[] { (260, 100, "PackageWallW", 60, 100), (40, 200, "PackageWallE", 260, 200), (400, 20, "PackageWallSouth", 400, 200), (500, 300, "PackageWallS", 500, 150) };
        for (int n = 1; n <= 4; n++)
        {
            var (x, y, wallTag, wallX, wallY) = papers[n - 1];
            var wall = Obj("Wall" + n, task.transform);
            wall.tag = wallTag;
            // Walls 1 and 2 are 10 wide and 40 tall, and walls 3 and 4 are 40 wide and 10 tall, so
            // each bar lies across the axis its paper moves along.
            Box(wall, wallX, wallY, n <= 2 ? 10 : 40, n <= 2 ? 40 : 10);
            var rib = Add<Image>("Rib" + n, task.transform).gameObject;
            // The rib starts at the same x and y as its paper.
            rib.transform.localPosition = new Vector3(x, y);
            var paper = Obj("Paper" + n, task.transform);
            paper.AddComponent<Image>();
            paper.tag = n <= 2 ? "PackPaperV" : "PackPaperS";
            // All four papers share the PackPaper layer, while the tag splits them: PackPaperV for
            // papers 1 and 2, PackPaperS for papers 3 and 4.
            paper.layer = LayerMask.NameToLayer("PackPaper");
            Box(paper, x, y, 40, 40);
            var trigger = paper.AddComponent<EventTrigger>();
            // Papers 1 and 2 take V_ToWorkManager and papers 3 and 4 take ToWorkManager. Both
            // kinds get the same fields and triggers, and PointerDown passes n as the paper's
            // number.
            if (n <= 2)
            {
                var manager = paper.AddComponent<V_ToWorkManager>();
                (manager.Rib, manager.SubmitText, manager.Grids) = (rib, submitText.gameObject, grids);
                trigger.PointerDown.AddPersistentListener(manager, nameof(V_ToWorkManager.ThisNumber), n);
                trigger.EndDrag.AddPersistentListener(manager, nameof(V_ToWorkManager.OnDragExit));
            }
            else
            {
                var manager = paper.AddComponent<ToWorkManager>();
                (manager.Rib, manager.SubmitText, manager.Grids) = (rib, submitText.gameObject, grids);
                trigger.PointerDown.AddPersistentListener(manager, nameof(ToWorkManager.ThisNumber), n);
                trigger.EndDrag.AddPersistentListener(manager, nameof(ToWorkManager.OnDragExit));
            }
        }
        var submit = task.AddComponent<ToWorkSubmit>();
        submit.SubmitText = submitText.gameObject;
        // Block i pairs with Paper i+1 and lies near that paper's wall. For example, Block0 at x
        // 75 is beside wall 1 at x 60, and Block2 at y 180 is beside wall 3 at y 200.
        submit.Block = new[] { (75, 100), (245, 200), (400, 180), (500, 170) }.Select((p, i) =>
        {
            var block = Obj("Block" + i, task.transform);
            block.transform.localPosition = new Vector3(p.Item1, p.Item2);
            return block;
        }).ToArray();
        Btn("Submit", task.transform, submit, nameof(ToWorkSubmit.Submit));
        return task;
    }

    /// <summary>The success panel: its reward, and PointDown (CloseSussUI and PlayReceiveAudio are animation events).</summary>
    static GameObject SuccessPanel()
    {
        // The Animator and AudioSource sit on the same object as ToWorkAnim, so animation events
        // sent to this object reach ToWorkAnim.
        var panel = new GameObject("SuccessUI");
        panel.AddComponent<Animator>();
        panel.AddComponent<AudioSource>();
        var anim = panel.AddComponent<ToWorkAnim>();
        Label("Reward", panel.transform);
        Btn("PointDown", panel.transform, anim, nameof(ToWorkAnim.PointDown));
        return panel;
    }
}
