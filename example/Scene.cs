// The example host's scene: what the Unity editor's play scene and prefabs hold, built in code. Every field the
// editor would wire is wired; art is absent, so sprites are blank placeholders named by the game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    /// <summary>Starts the player afresh (saved prefs stay) and loads the play scene.</summary>
    public static void Build()
    {
        // Reset clears the previous scene before Load runs BuildScene, so a second Build starts
        // from an empty player.
        Engine.Reset();
        Engine.Load(BuildScene);
    }

    /// <summary>
    /// A null parent makes a root object; the position is local to the parent.
    /// </summary>
    static GameObject Child(GameObject _parent, string _name, float _x = 0, float _y = 0, float _z = 0)
    {
        var go = new GameObject(_name);
        if (_parent != null) go.transform.parent = _parent.transform;
        go.transform.localPosition = new Vector3(_x, _y, _z);
        return go;
    }

    static T Add<T>(GameObject _parent, string _name, float _x = 0, float _y = 0) where T : Component
    {
        return Child(_parent, _name, _x, _y).AddComponent<T>();
    }

    /// <summary>
    /// The box is one unit deep and only its y centre moves, so Box(guest, 1, 1.5f, 0.75f) spans y
    /// 0 to 1.5 from the object's origin.
    /// </summary>
    static BoxCollider Box(GameObject _go, float _w, float _h, float _cy = 0, bool _trigger = false)
    {
        BoxCollider box = _go.AddComponent<BoxCollider>();
        box.size = new Vector3(_w, _h, 1);
        box.center = new Vector3(0, _cy, 0);
        box.isTrigger = _trigger;
        return box;
    }

    /// <summary>
    /// The active flag is set before registering, so a later Resources.Load of _path gets the
    /// object in that state; prefabs are inactive unless _active is passed.
    /// </summary>
    static GameObject Prefab(string _path, GameObject _go, bool _active = false)
    {
        _go.SetActive(_active);
        Resources.Register(_path, _go);
        return _go;
    }

    /// <summary>
    /// Wire creates these portrait types the way it creates engine components, and then wires them
    /// in turn, so their own fields get children too.
    /// </summary>
    static readonly Type[] mWiredGameTypes = { typeof(csChefCharacterUIBase), typeof(csStaffCharacterUIBase), typeof(csMainCharactorAnimator) };

    /// <summary>
    /// What the editor wires by hand: each unset public field of a GameObject, engine or NGUI component, or
    /// portrait type gets a child named after the field ("mNameLabel" gives "NameLabel") under _under.
    /// </summary>
    static T Wire<T>(T _component, GameObject _under = null, params string[] _skip) where T : Component
    {
        // Children go under _under when it is given, which lets a controller's parts hang under
        // another object.
        GameObject parent = _under ?? _component.gameObject;
        foreach (FieldInfo f in _component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Fields declared by the engine's own types, and the names in _skip, are left alone;
            // skipped fields are set by game code or by hand.
            if (f.DeclaringType.Assembly == typeof(Component).Assembly || _skip.Contains(f.Name)) continue;
            object value = f.GetValue(_component);
            // A field that is already set keeps its value, so fields assigned before Wire runs are
            // not replaced.
            if (value is UnityEngine.Object o && o != null) continue;
            Type t = f.FieldType;
            // "m_Root" gives "Root" and "mNameLabel" gives "NameLabel", while "mask" and "m" stay
            // as they are.
            string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name.StartsWith("m") && f.Name.Length > 1 && char.IsUpper(f.Name[1]) ? f.Name.Substring(1) : f.Name;
            // Only GameObject, Transform, engine or NGUI components and the listed portrait types
            // get children; lists and other field types stay unset.
            if (t == typeof(GameObject)) f.SetValue(_component, Child(parent, name));
            else if (t == typeof(Transform)) f.SetValue(_component, Child(parent, name).transform);
            else if (typeof(Component).IsAssignableFrom(t) && (t.Assembly == typeof(Component).Assembly || mWiredGameTypes.Contains(t)))
            {
                Component c = Child(parent, name).AddComponent(t);
                // Every wired UIButton also gets an Animator, which BuildPopups later reads from
                // the scout row's purchase button.
                if (c is UIButton) c.gameObject.AddComponent<Animator>();
                // The recursion wires the portrait's own fields under the portrait's object.
                if (mWiredGameTypes.Contains(t)) Wire(c);
                f.SetValue(_component, c);
            }
        }
        return _component;
    }

    static void BuildScene()
    {
        // Cameras: the hall's, the UI's and the mini-game's.
        GameObject mainCamera = Child(null, "MainCamera");
        // Tagged MainCamera, the tag Unity's main camera lookup uses.
        mainCamera.tag = "MainCamera";
        // mCamearaContainer gets the cameras in this order: hall, UI, mini-game.
        var cameras = new List<Camera> { mainCamera.AddComponent<Camera>(), Add<Camera>(null, "UICamera"), Add<Camera>(null, "MiniGameCamera") };

        // The game controllers share one root object, so each one can be reached with GetComponent
        // on it.
        GameObject root = Child(null, "PlayGameController");
        csPlayGameController play = root.AddComponent<csPlayGameController>();
        root.AddComponent<csGameInfoController>();
        root.AddComponent<csChefController>();
        csUpdateController update = root.AddComponent<csUpdateController>();
        root.AddComponent<csDeleveryController>();
        csPoolingController pooling = root.AddComponent<csPoolingController>();
        play.mSpriteController = root.AddComponent<csSpriteController>();
        play.mCamearaContainer = cameras;

        // Prefabs are registered before any of the scene's own objects are built.
        BuildPrefabs(pooling);

        // The kitchen: twelve chef slots.
        GameObject kitchen = Child(null, "Kitchen", 0, 220);
        csChefController chefs = root.GetComponent<csChefController>();
        // Slots sit 100 apart, from x -550 for slot 0 to x 550 for slot 11, and the kitchen puts
        // them 220 above the origin.
        for (int i = 0; i < 12; i++)
        {
            GameObject slot = Child(kitchen, "ChefSlot" + i, -550 + i * 100, 0);
            csChefBase chef = slot.AddComponent<csChefBase>();
            chef.mMainAnimator = slot.AddComponent<Animator>();
            chef.mCharacterSpriteBase = Child(slot, "CharacterSprite");
            chef.mPlusSprite = Add<SpriteRenderer>(slot, "PlusSprite").gameObject;
            // Loaded through the sprite controller added above, which caches the sprite by name.
            chef.mPlusSprite.GetComponent<SpriteRenderer>().sprite = play.mSpriteController.GetSpriteByName("Ui_Icon_Plus");
            chef.mPotSpriteRenderer = Add<SpriteRenderer>(slot, "Pot", 0, -30);
            chef.mPotSpriteRenderer.gameObject.AddComponent<Animator>();
            chef.mCreateFoodPivot = Child(slot, "CreateFoodPivot", 0, 60);
            chef.mParticlePivot = Child(slot, "ParticlePivot");
            // The costume controller sits on the slot, but its wired parts go under
            // CharacterSprite.
            Wire(slot.AddComponent<csChefCostumeController>(), chef.mCharacterSpriteBase);
            // mChefContainer's index matches the slot number.
            chefs.mChefContainer.Add(chef);
        }

        // The food stand: an item a chef, shown in the grid while it has stock.
        GameObject standObject = Child(null, "StandFood", 0, 100);
        csStandFoodController stand = standObject.AddComponent<csStandFoodController>();
        // Cells are 70 apart, starting at x -400.
        stand.mGridContainer = Add<UIGrid>(standObject, "FoodGrid", -400);
        stand.mGridContainer.cellWidth = 70;
        stand.mHiddenContainer = Child(standObject, "FoodHidden");
        // Builds FoodItem01 to FoodItem12; mItemCountBase is skipped, so Wire leaves it unset.
        for (int i = 1; i <= 12; i++)
            stand.mFoodContainer.Add(Wire(Add<csFoodItem>(stand.mHiddenContainer, "FoodItem" + i.ToString("00")), null, "mItemCountBase").gameObject);
        // The hidden container is switched off after the items are added, so the items stay hidden
        // while they sit under it.
        stand.mHiddenContainer.SetActive(false);
        play.mStandFoodController = stand;

        play.mGuestController = Add<csGuestController>(null, "GuestController");
        // Staff positions from csStaffController are local to this object at y -20.
        play.mStaffController = Add<csStaffController>(null, "StaffController", 0, -20);
        update.mLuckyBoxParent = Child(null, "LuckyBoxParent");
        play.mEffectUIBase = Child(null, "EffectUI");
        play.mFeverEffect = Child(null, "FeverEffect");
        play.mFeverEffect.SetActive(false);
        play.mSuperModeChefUI = Wire(Add<csChefCharacterUIBase>(null, "SuperModeBanner"));
        // The banner and the chef UI are one object, hidden at start.
        play.mSuperModeBanner = play.mSuperModeChefUI.gameObject;
        play.mSuperModeBanner.SetActive(false);

        play.mTopUIController = Wire(Add<csUITopController>(null, "TopUI", 0, 330));
        play.mBottomController = Wire(Add<csUIBottomController>(null, "BottomUI", 0, -330));
        play.mPopupController = BuildPopups();
        // The tutorial's label, next button, mask and animator are created here as children; its
        // step list is a List field, so Wire leaves it empty.
        play.mTutorialController = Wire(Add<csSolrofenTutorialController>(null, "Tutorial"));

        Add<TapjoyUnity.Internal.TapjoyUnityInit>(null, "TapjoyUnity");

        // The particle demo, far from the hall and near the camera: only a click on its surface reaches it.
        GameObject demo = Child(null, "ParticleDemo", 5000, 0, -900);
        // ParticleA is registered active as a prefab and also set as FireParticles4's ParticleA.
        demo.AddComponent<FireParticles4>().ParticleA = Prefab("Prefabs/etc/ParticleA", new GameObject("ParticleA"), true);
        // This 400 by 400 surface is the demo's only collider.
        Box(Child(demo, "ParticleSurface"), 400, 400);
        Add<RotateParticles>(demo, "RotatingParticles");
    }

    static void BuildPrefabs(csPoolingController _pooling)
    {
        // The pooled objects, in csPoolingController.PoolingTag order.
        var makeFood = new GameObject("MakeFoodInfo");
        // Each pooled object gets children for its unset UI fields; the names passed after null,
        // such as back references, stay unset.
        Wire(makeFood.AddComponent<csPopFoodInfoBase>());
        var wantMat = new GameObject("WantMatInfo");
        Wire(wantMat.AddComponent<csPopMatInfoBase>(), null, "mRefObject");
        var wantFood = new GameObject("WantFoodInfo");
        Wire(wantFood.AddComponent<csPopFoodInfoGuest>());
        var getGold = new GameObject("GetGoldInfo");
        Wire(getGold.AddComponent<csPopGetGoldBase>());
        var reward = new GameObject("RewardToStaff");
        Wire(reward.AddComponent<csPopStaffGetReward>(), null, "mEmpBase", "mFollowPivot");
        var foodCount = new GameObject("FoodCount");
        Add<UILabel>(foodCount, "FoodCountLabel");
        var luckyBox = new GameObject("LuckyBox");
        // The balloon pivot that Wire made is moved 0.6 up, and the 1 by 1 box below is what a tap
        // hits.
        Wire(luckyBox.AddComponent<csLuckyBoxBase>(), null, "mUpdateController").mBalloonPivot.transform.localPosition = new Vector3(0, 0.6f, 0);
        Box(luckyBox, 1, 1);
        // Each object is registered under Prefabs/pool/ with its own name, inactive, and added to
        // mPrefabContainer in this array's order.
        foreach (GameObject go in new[] { makeFood, wantMat, wantFood, getGold, reward, foodCount, luckyBox })
            _pooling.mPrefabContainer.Add(Prefab("Prefabs/pool/" + go.name, go));

        // A guest: its costume, its animator, a box to touch, a pivot for its balloons.
        var guest = new GameObject("GuestBase");
        csGuestBase guestBase = guest.AddComponent<csGuestBase>();
        guestBase.mAnimator = guest.AddComponent<Animator>();
        // Balloons sit 2 units up.
        guestBase.mBalloonPivot = Child(guest, "BalloonPivot", 0, 2);
        guestBase.mFoodSprite = Add<SpriteRenderer>(guest, "FoodSprite", 0.5f, 0.8f);
        Wire(guest.AddComponent<csGuestCostumeController>());
        // With centre 0.75, the 1 by 1.5 box covers the guest from its origin upward.
        Box(guest, 1, 1.5f, 0.75f);
        // Guest and staff prefabs are registered active, unlike the pooled ones.
        Prefab("Prefabs/chef/GuestBase", guest, true);

        // A staff member.
        var staff = new GameObject("StaffBase");
        csEmpBase emp = staff.AddComponent<csEmpBase>();
        emp.mAnimator = staff.AddComponent<Animator>();
        emp.mBalloonPivot = Child(staff, "BalloonPivot", 0, 2);
        Wire(staff.AddComponent<csEmpCostumeBase>());
        Box(staff, 1, 1.5f, 0.75f);
        // csStaffController scales each staff member it spawns to 80, so this one-unit box becomes
        // 80 by 120.
        Prefab("Prefabs/chef/StaffBase", staff, true);

        Prefab("Prefabs/etc/SuperModeParticle", new GameObject("SuperModeParticle"), true);
        Prefab("Texts/KO", new GameObject("KO"), true);
        Prefab("Prefabs/etc/MiniGameDelivery", BuildMiniGame(), true);
    }

    static csPopupController BuildPopups()
    {
        csPopupController popups = Add<csPopupController>(null, "PopupController");
        // Popups are children of the controller and start inactive.
        GameObject Popup(string _name) { GameObject p = Child(popups.gameObject, _name); p.SetActive(false); return p; }

        // The scout popup and its row, a chef not hired yet.
        GameObject scout = Popup("PopupChefScout");
        popups.mPopupChefScout = scout.AddComponent<csPopupChefScout>();
        popups.mPopupChefScout.mGridContainer = Add<UIGrid>(scout, "GridContainer");
        var scoutItem = new GameObject("ChefScoutItem");
        csChefScoutItem item = scoutItem.AddComponent<csChefScoutItem>();
        // Five skill buttons from x -100 to 100, 50 apart, each with its own Animator.
        for (int i = 0; i < 5; i++)
        {
            UIButton skill = Add<UIButton>(scoutItem, "Skill" + i, -100 + i * 50);
            skill.gameObject.AddComponent<Animator>();
            item.mSkillContainer.Add(skill);
        }
        // The popup back reference and the purchase animator are skipped; the animator is then
        // taken from the purchase button Wire created.
        Wire(item, null, "mPopupChefScout", "mButtonPurchaseAnim");
        item.mButtonPurchaseAnim = item.mPurchaseButton.GetComponent<Animator>();
        Prefab("Prefabs/ui/ChefScoutItem", scoutItem, true);
        popups.mPopupChefScout.mItemPrefab = item;

        GameObject chefInfo = Popup("PopupChefInfo");
        csPopupChefInfo info = Wire(chefInfo.AddComponent<csPopupChefInfo>());
        Add<UILabel>(chefInfo, "TitleLabel").gameObject.AddComponent<csUILabelChangeText>().mStringKey = "LO_23";
        // Four cells each, with the back reference skipped; csPopupStaffInfo.SettingStaff sets
        // mPopupStaffInfo on every cell when it runs.
        for (int i = 0; i < 4; i++) info.mCostumeCellContainer.Add(Wire(Add<csChefCostumeCell>(chefInfo, "ChefCostumeCell" + i), null, "mPopupChefInfo"));
        popups.mPopupChefInfo = info;

        GameObject staffInfo = Popup("PopupStaffInfo");
        csPopupStaffInfo sInfo = Wire(staffInfo.AddComponent<csPopupStaffInfo>());
        for (int i = 0; i < 4; i++) sInfo.mCostumeCellContainer.Add(Wire(Add<csStaffCostumeCell>(staffInfo, "StaffCostumeCell" + i), null, "mPopupStaffInfo"));
        popups.mPopupStaffInfo = sInfo;

        GameObject delevery = Popup("PopupDelevery");
        popups.mPopupDelevery = delevery.AddComponent<csPopupDeleveryController>();
        popups.mPopupDelevery.mGridContainer = Add<UIGrid>(delevery, "GridContainer");
        var row = new GameObject("DeleveryListItem");
        // mPopupDelevery is skipped because RefreshDeleveryList sets it on every row it
        // instantiates.
        popups.mPopupDelevery.mListItemPrefab = Wire(row.AddComponent<csDeleveryListItem>(), null, "mPopupDelevery");
        Prefab("Prefabs/ui/DeleveryListItem", row, true);

        popups.mPopupEmpoloyee = Popup("PopupEmpoloyee");
        popups.mEmpoloyeeGrid = Add<UIGrid>(popups.mPopupEmpoloyee, "EmpoloyeeGrid");
        popups.mPopupMaterialMarket = Popup("PopupMaterialMarket");
        popups.mMaterialGrid = Add<UIGrid>(popups.mPopupMaterialMarket, "MaterialGrid");
        // ListRow is a bare UILabel registered as a prefab.
        popups.mListRowPrefab = new GameObject("ListRow").AddComponent<UILabel>();
        Prefab("Prefabs/ui/ListRow", popups.mListRowPrefab.gameObject, true);

        popups.mPopupMessage = Popup("PopupMessage");
        popups.mMessageLabel = Add<UILabel>(popups.mPopupMessage, "MessageLabel");
        popups.mPopupStoryMessage = Popup("PopupStoryMessage");
        popups.mStoryLabel = Add<UILabel>(popups.mPopupStoryMessage, "StoryLabel");
        popups.mStoryCharUI = Wire(Add<csChefCharacterUIBase>(popups.mPopupStoryMessage, "StoryCharUI"));
        popups.mPopupManagerMessage = Popup("PopupManagerMessage");
        popups.mManagerLabel = Add<UILabel>(popups.mPopupManagerMessage, "ManagerLabel");
        // The toast starts hidden, with its label inside it.
        popups.mToast = Child(popups.gameObject, "Toast");
        popups.mToast.SetActive(false);
        popups.mToastLabel = Add<UILabel>(popups.mToast, "ToastLabel");
        return popups;
    }

    /// <summary>The delivery run: three lanes at y 100, 0 and -100, the rider, obstacles and goods, up and down buttons.</summary>
    static GameObject BuildMiniGame()
    {
        var game = new GameObject("MiniGameDelivery");
        csMinigameDelivery mini = game.AddComponent<csMinigameDelivery>();
        mini.mInGameObjectContainer = Child(game, "InGame");
        // The player sits at x -220 with a 60 by 60 trigger box.
        mini.mPlayerObject = Child(mini.mInGameObjectContainer, "Player", -220);
        Box(mini.mPlayerObject, 60, 60, 0, true);
        csMinigameDeliveryPlayer player = mini.mPlayerObject.AddComponent<csMinigameDeliveryPlayer>();
        player.mMiniGameController = mini;
        player.mEffectDestObject = Child(mini.mPlayerObject, "HitEffect");
        // Ten objects at x 420, all hidden: i 0 to 5 become Hurdle0 to Hurdle5 and i 6 to 9 become
        // Goods0 to Goods3, each tagged and listed to match.
        for (int i = 0; i < 10; i++)
        {
            bool goods = i >= 6;
            GameObject go = Child(mini.mInGameObjectContainer, goods ? "Goods" + (i - 6) : "Hurdle" + i, 420);
            go.tag = goods ? "MiniGameGoods" : "MiniGameHurdle";
            Box(go, 60, 60);
            csMinigameDeliveryHurdle hurdle = go.AddComponent<csMinigameDeliveryHurdle>();
            hurdle.mMiniGameControllre = mini;
            hurdle.mTransform = go.transform;
            hurdle.mMainSprite = go.AddComponent<UISprite>();
            (goods ? mini.mGoodsList : mini.mHurdleList).Add(hurdle);
            go.SetActive(false);
        }
        mini.mMovingPopupAnimator = Add<Animator>(game, "MovingPopup");
        // Up and down buttons at x 520, y -80 and -220, each with a 100 by 100 box for taps.
        mini.mButtonUp = Add<UIButton>(game, "ButtonUp", 520, -80);
        mini.mButtonDown = Add<UIButton>(game, "ButtonDown", 520, -220);
        Box(mini.mButtonUp.gameObject, 100, 100);
        Box(mini.mButtonDown.gameObject, 100, 100);
        // Wire runs after the hand-set fields, so it creates children only for the rest, such as
        // the textures and labels set below.
        Wire(mini);
        mini.mRoadTexture.width = 1024;
        mini.mBackgroundTexture.width = 1024;
        foreach (GameObject hidden in new[] { mini.mTimeLabel.gameObject, mini.mFailedPopupObject, mini.mMovingPopupAnimator.gameObject, mini.mReadyGoPopupAnimator })
            hidden.SetActive(false);
        return game;
    }
}
