/*
 * Controller for the task window: it opens the 'PVZ_WindowTask' window through the NGUI manager
 * and holds currentTask, which TaskWindow sets when a task is selected. ButtonGoHandle reads that
 * task's to_place, act_name, aim_id and task_id to open another controller's window and hide the
 * task window. In some cases it also points at a target with an arrow from BindArrowToPosition.
 * SetArrorw places a separate arrow effect under any given parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskWindowControl : ControlBase
{
    /// <summary>
    /// Set by TaskWindow.InitTaskDetailPanel; ButtonGoHandle and the award handler read it, so it
    /// must be set before either runs.
    /// </summary>
    public TaskInfo currentTask;
    public List<GameObject> taskbarList;
    public MainWindowControl mainWinControl;
    public Transform mainTransform;//主窗体的transform 对象
    public TaskWindow taskWindow;

    /// <summary>
    /// Holds only the last arrow made by BindArrowToPosition.
    /// </summary>
    GameObject arrow;

    public override string GetControlName()
    {
        // Returns the runtime type name, 'TaskWindowControl', which is the key TaskWindow uses to
        // look this control up.
        return GetType().ToString();
    }
    protected override void Init()
    {
        base.Init();
    }
    public override void OpenWindow()
    {
        base.OpenWindow();
        taskWindow = GameManager.GetInstance().NGUIManager.OpenWindow<TaskWindow>("PVZ_WindowTask");
        // Reactivates the window if the manager hands back an inactive instance.
        if (!taskWindow.gameObject.activeInHierarchy)
        {
            taskWindow.gameObject.SetActive(true);
        }
    }

    public void ProofOpenWindow(bool open)
    {
        taskWindow = GameManager.GetInstance().NGUIManager.OpenWindow<TaskWindow>("PVZ_WindowTask");
    }
    public void OnOpenWindow()
    {
        taskWindow = GameManager.GetInstance().NGUIManager.OpenWindow<TaskWindow>("PVZ_WindowTask");
    }
    protected override void OnReciveUIEvent(NGUIMessage message)
    {
        base.OnReciveUIEvent(message);
        if (message.SourceWindowName == "MainWindow")
        {
        }
    }

    void BindArrowToPosition(Transform pos, ArrowDerection dir, Vector3 offset)
    {
		// The arrow is loaded from Resources, parented to the target, and placed at the offset
		// from the target's origin, for example (-20, 180, -2). ArrowCtrl is then given the
		// direction and that resulting local position.
		arrow = (GameObject)GameObject.Instantiate(Resources.Load("PVZ/NGUI/Arrow"));
        arrow.transform.parent = pos;
        arrow.transform.localScale = Vector3.one;
        arrow.transform.localPosition = Vector3.zero;
        arrow.transform.localPosition += offset;
        ArrowCtrl arrowctrl = arrow.GetComponent<ArrowCtrl>();
        arrowctrl.init(dir, arrow.transform.localPosition);
    }

    //处理前往按钮：
    public void ButtonGoHandle()
    {
        Debug.LogError("task_id::::" + currentTask.task_id + "currentTask.to_place:::::" + currentTask.to_place + "  currentTask.act_name::::" + currentTask.act_name + " currentTask.aim_id" + currentTask.aim_id);
		// Each to_place value opens a different controller; 5 and unlisted values do nothing and
		// leave the task window open.
		switch (currentTask.to_place) 
        {
		    case 1:
		        CaveCtrl caveCtrl = GameManager.GetInstance().UIControlManager.GetControl<CaveCtrl>() as CaveCtrl;
		        // CaveTask hands back a target object. If one comes back, the window closes and an
		        // arrow is pinned above it unless aim_id is 0; if none comes back, the window
		        // still closes.
		        caveCtrl.CaveTask(currentTask.aim_id, (UnityEngine.GameObject obj) =>
		        {
                    if (obj != null)
                    {
			            CloseTaskWindow();
                        if (currentTask.aim_id == 0)
                        {
                            return;
                        }
                        BindArrowToPosition(obj.transform, ArrowDerection.ToawardsDown, new Vector3(-20, 180, -2));
                    }
                    else
                    {
                        CloseTaskWindow();
                    }
		        });
				break;

            case 2:
			    FuBenCtrl fuBenCtrl = GameManager.GetInstance().UIControlManager.GetControl<FuBenCtrl>() as FuBenCtrl;
			    // When no target comes back, this case also closes the main window; with a target
			    // it adds an arrow at a lower height (110) than the cave case.
			    fuBenCtrl.FuBenWorldTask(currentTask.aim_id, (GameObject task) =>
              {
                    if (task != null)
                    {
                        CloseTaskWindow();
                        BindArrowToPosition(task.transform, ArrowDerection.ToawardsDown, new Vector3(-20, 110, -2));
                    }
                    else
                    {
                        CloseTaskWindow();
                        mainWinControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
                        mainWinControl.CloseWindow();
                        
                    }
             });       
                break;
            case 3:
                FuBenCtrl beFuBenCtrl = GameManager.GetInstance().UIControlManager.GetControl<FuBenCtrl>() as FuBenCtrl;
                // Same as case 2 but through BijouFuBenTask, with the arrow at height 180.
                beFuBenCtrl.BijouFuBenTask(currentTask.aim_id, (GameObject task) =>
                {
                    if (task != null)
                    {
                        Debug.LogError("target  is not null_______________________");
                        CloseTaskWindow();
                        BindArrowToPosition(task.transform, ArrowDerection.ToawardsDown, new Vector3(-20, 180, -2));
                    }
                    else
                    {
                        Debug.LogError("target is null========================");
                        CloseTaskWindow();
                        mainWinControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
                        mainWinControl.CloseWindow();

                    }
                });
                break;
            case 4:

                JewelMineControl ctrl = GameManager.GetInstance().UIControlManager.GetControl<JewelMineControl>() as JewelMineControl;
                if (ctrl != null)
                {
                    ctrl.OpenWindow();
                }
                // Unlike the later cases, the task window closes here even if the controller is
                // missing.
                CloseTaskWindow();

                break;
            case 5:
                break;
            case 6:

                BigTreeControl bigTreeControl = GameManager.GetInstance().UIControlManager.GetControl<BigTreeControl>() as BigTreeControl;
                if (bigTreeControl != null)
                {
                    bigTreeControl.OpenWindow();
                    CloseTaskWindow();
                }
                break;
            case 7:
                TerritoryControl terrCtrl = GameManager.GetInstance().UIControlManager.GetControl<TerritoryControl>() as TerritoryControl;
                if (terrCtrl != null)
                {
                    terrCtrl.OpenWindow();
                    CloseTaskWindow();
                }

                break;
            case 8:
                GardenWindowControl gardenCtrl = GameManager.GetInstance().UIControlManager.GetControl<GardenWindowControl>() as GardenWindowControl;
                if (gardenCtrl != null)
                {
                    gardenCtrl.OpenWindow();
                    CloseTaskWindow();
                }
                break;
			case 9:
                // act_name 6 opens cave 1 and then the organism-choice window for its
                // 'PVZ_caveButton1' child; task 2007 opens cave 1 only; any other task opens the
                // warehouse.
                if(currentTask.to_place==9 && currentTask.act_name==6)
                {
                    CaveCtrl caveCtrl1 = GameManager.GetInstance().UIControlManager.GetControl<CaveCtrl>() as CaveCtrl;
                    caveCtrl1.CaveTask(1, (UnityEngine.GameObject obj) =>
                    {
                        if (obj != null)
                        {
                            CloseTaskWindow();
                            mainWinControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
                            mainWinControl.CloseWindow();
                            CaveButtonInit init = obj.transform.FindChild("PVZ_caveButton1").GetComponent<CaveButtonInit>();
                            caveCtrl1.SetCaveIndex(init.caveID);
                            caveCtrl1.OpenChooseOrganismWindow(init.monsters, init.CaveServerID, caveCtrl1.CurrentCaveLevel);
                        }
                    });
                }
                else if(currentTask.task_id == 2007)
                {
                    CaveCtrl caveCtrl1 = GameManager.GetInstance().UIControlManager.GetControl<CaveCtrl>() as CaveCtrl;
                    caveCtrl1.CaveTask(1, (UnityEngine.GameObject obj) =>
                    {
                        if (obj != null)
                        {
                            CloseTaskWindow();
                            mainWinControl = GameManager.GetInstance().UIControlManager.GetControl<MainWindowControl>() as MainWindowControl;
                            mainWinControl.CloseWindow();
                        }
                    });
                }
                else
                {
                    //找到仓库
                    WareHouseWinContol warehouseCtrl = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
                    if (warehouseCtrl != null)
                    {
                        warehouseCtrl.OpenWindow();
                        CloseTaskWindow();
                    }
                }
                break;
			case 10:
				{
					StenthFactoryWinContr stenthctrl = GameManager.GetInstance().UIControlManager.GetControl<StenthFactoryWinContr>() as StenthFactoryWinContr;
					// act_name 18 and 19 open the factory on the strenth and evolve tabs, and
					// other values open the warehouse. The task window closes in all three cases.
					switch (currentTask.act_name)
					{
						case 18:
							stenthctrl.OpenWindow(StrentthMenuBtnType.strenth);
							break;
						case 19:
							//进入进化界面
							stenthctrl.OpenWindow(StrentthMenuBtnType.evolve);
							break;
						default:
							WareHouseWinContol warehouseCtrl = GameManager.GetInstance().UIControlManager.GetControl<WareHouseWinContol>() as WareHouseWinContol;
							warehouseCtrl.OpenWindow();
							break;
					}
					CloseTaskWindow();
				}
				break;
			case 11:
				{
					ArenaControl arenaCtrl = GameManager.GetInstance().UIControlManager.GetControl<ArenaControl>() as ArenaControl;
					if (arenaCtrl != null)
					{
						arenaCtrl.OpenWindow();
						CloseTaskWindow();
					}
				}
				break;

		    default:
			    break;
		}
	}
    void CloseTaskWindow()
    {
        // Hides the window only if one of the open methods has stored a reference to it.
        if (taskWindow != null)
        {
            taskWindow.HideWindow(true);
        }
    }
    /// <summary>
    /// Sets the arrorw.
    /// </summary>
    /// <param name="parent">Parent.</param>
    /// <param name="position">Position.</param>
    /// <param name="scale">Scale.</param>
    /// <param name="rotation">Rotation.</param>
    public void SetArrorw(Transform parent, Vector3 position, Vector3 scale, Vector3 rotation)
    {
        // Loads the effect prefab, names it 'Arrorw', and applies the given local position, scale
        // and Euler rotation in degrees.
        GameObject arrorw = GameObject.Instantiate(Resources.Load("PVZ/effect/Arrorw")) as GameObject;
        if (arrorw == null)
        {
            return;
        }
        arrorw.name = "Arrorw";
        arrorw.transform.parent = parent;
        arrorw.transform.localPosition = position;
        arrorw.transform.localScale = scale;
        arrorw.transform.localEulerAngles = rotation;
    }
}
