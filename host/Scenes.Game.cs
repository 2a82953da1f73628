// Scene 2, the game: the camera rig, the hero (weapon, costume, pet), the HUD with its controls and
// popups, the building manager with the six stage backgrounds, the ground the buildings land on, and
// the prefabs the code instantiates: buildings of floors on the "Floor" layer, effects, damage and
// coin texts, the weapon skills' effects and the bosses' attack parts (animation events played by
// ClipEvents). Also the main menu's stage buttons (StageButtons, called from MainUI).
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    const int FloorLayer = 8;
    const float FloorHeight = 2.4f, FloorWidth = 8f;

    /// Per stage background (forest, deep sea, sky, desert, steampunk, hell): each building field of its
    /// StageInfo with its floor count and the floors' effects, bottom up in turn, and a class other than Building.
    static readonly string[] stageBuildings =
    {
        "woodBuildingSrc 3 WoodEffect;wood2BuildingSrc 4 WoodEffect2;wood3BuildingSrc 5 WoodEffect3;mushroomSrc 3 MushroomIronEffect,MushroomEffect;"
            + "slimeSrc 3 SlimeBigEffect,SlimeSmallEffect;flowerSrc 4 FlowerBigEffect,FlowerEffect;bossRoseSrc 1 FlowerBossEffect BuildingRoseBoss",
        "fish01Src 3 FloorBreakEffect;fish02Src 4 FloorBreakEffect;fish03Src 5 FloorBreakEffect;fuguSrc 3 FuguEffect,Fugu2Effect;"
            + "squidSrc 4 SquidEffect,Squid2Effect;whaleSrc 5 WhaleEffect,Whale2Effect;bossSrc 1 SubmarineEffect BuildingBossSubmarine",
        "cloud01Src 3 CloudEffect;cloud02Src 4 Cloud2Effect;cloud03Src 5 Cloud3Effect;birdSrc 3 FloorBreakEffect;"
            + "wingSlimeSrc 4 WingSlimeEffect,WingSlime2Effect;rocketSrc 5 RocketEffect,Rocket2Effect;bossSrc 1 EagleEffect",
        "cactus01Src 3 CactusEffect;cactus02Src 4 Cactus2Effect;cactus03Src 5 Cactus3Effect;ammoSrc 3 FloorBreakEffect;"
            + "cobraSrc 4 CobraEffect,Cobra2Effect;scorpionSrc 5 ScorpionEffect,Scorpion2Effect;bossSrc 1 SphinxEffect BuildingBossSphinx",
        "level01Src 3 Gear1Effect;level02Src 4 Gear2Effect;level03Src 5 Gear3Effect;type01Src 3 Clock1Effect,Clock2Effect;"
            + "type02Src 4 Car1Effect,Car2Effect;type03Src 5 FloorBreakEffect;bossSrc 1 FloorBreakEffect BuildingBossTrain",
        "level01Src 3 Skull1Effect;level02Src 4 Skull2Effect;level03Src 5 Skull3Effect;type01Src 3 Stone1Effect,Stone2Effect;"
            + "type02Src 4 Eye1Effect,Eye2Effect;type03Src 5 Spider1Effect,Spider2Effect;bossSrc 1 DevilEffect",
    };

    static void Game()
    {
        Transform prefabs = Prefabs("GamePrefabs");
        GameObject uiHolder = new GameObject("UI");
        uiHolder.AddComponent<RectTransform>().SetParent(prefabs, false);
        Transform uiPrefabs = uiHolder.transform;

        EventSystem events = Root("EventSystem", false, typeof(EventSystem)).GetComponent<EventSystem>();
        GameManager gm = Root("GameManager", false, typeof(GameManager)).GetComponent<GameManager>();
        Kids(gm, "coinEffect diamondEffect floorBrokenEffect tempRedGlowParticle -whiteBGObj=WhiteBG -blackBGObj=BlackBG");
        Comp<SpriteRenderer>(G(gm, "blackBGObj"));
        Effects(gm, prefabs, "floorDustParticleObjSrc floorDustLeftParticleObjSrc floorDustRightParticleObjSrc hitSrc fireHitSrc criticalHitSrc"
            + " skillActiveSrc skillActiveDustSrc skillActiveRedSrc skillActiveRedDustSrc shieldBounceEffectSrc warningObj");
        G(gm, "warningObj").GetComponent<AutoDestroy>().duration = 1.5f;   // until the rose's vines come

        // The camera rig follows the hero upward; its model child shakes; the camera sees 16 units high.
        CameraFollow follow = Root("CameraRig", false, typeof(CameraFollow)).GetComponent<CameraFollow>();
        follow.gameObject.transform.position = new Vector3(0, 2, -10);
        follow.isFixedUpdate = true;
        Transform cameraModel = Go("CameraModel", follow.gameObject.transform).transform;
        Camera cam = Add<Camera>("Main Camera", cameraModel);
        cam.gameObject.tag = "MainCamera";
        cam.orthographicSize = 8;
        Set(gm, "cameraTrans", follow.gameObject.transform, "cameraModelTrans", cameraModel);

        // The hero stands at y -2.9 (Character's floor line), kinematic with a trigger collider until he jumps;
        // mass 100 makes Character's 1500 jump impulse 15 units/s.
        GameObject hero = Root("Player", false, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Character), typeof(PlayerController));
        hero.transform.position = new Vector3(0, -2.9f, 0);
        Rigidbody2D heroBody = hero.GetComponent<Rigidbody2D>();
        heroBody.isKinematic = true;
        heroBody.mass = 100;
        BoxCollider2D heroBox = hero.GetComponent<BoxCollider2D>();
        heroBox.size = new Vector2(1, 1.6f);
        heroBox.offset = new Vector2(0, 0.8f);
        PlayerController pc = hero.GetComponent<PlayerController>();
        follow.targetTrans = hero.transform;
        GameObject model = Go("Model", hero.transform, typeof(Animator));
        CharacterCostume costume = Comp<CharacterCostume>(model);
        Kids(costume, Fields(typeof(CharacterCostume), typeof(SpriteRenderer)));
        Comp<WingControl>(Go("Wing", model.transform, typeof(Animator)));
        GameObject weapon = Go("Weapon", prefabs, typeof(SpriteRenderer), typeof(WeaponBase));
        Set(weapon.GetComponent<WeaponBase>(), "spriteRenderer", weapon);
        SkillParts(weapon.GetComponent<WeaponBase>(), prefabs);
        Set(Comp<CharacterWeapon>(Go("Weapon", hero.transform)), "weaponObjSrc", weapon);
        Go("Shield", hero.transform, typeof(SpriteRenderer), typeof(ShieldBase));
        Go("PetSpawner", hero.transform, typeof(PetSpawner)).transform.localPosition = new Vector3(-1, 1.5f, 0);
        Kids(pc, "-lightningPaGicPaGicObj=Lightning spearChangeParticle=SpearChange");
        Effects(pc, prefabs, "hitParticle01Src hitParticle02Src hitParticle03Src");
        Kids(pc, "skillEffectSrc=SkillSlash", prefabs);
        Comp<SkillSlash>(G(pc, "skillEffectSrc"));
        BoxCollider2D slash = Comp<BoxCollider2D>(G(pc, "skillEffectSrc"));
        slash.isTrigger = true;
        slash.size = new Vector2(FloorWidth, 1);
        Effects(hero.GetComponent<Character>(), prefabs, "jumpParticleSrc");

        UIGameManager ui = GameUI(cam, events, pc, uiPrefabs);

        // The building manager holds the tutorial's steps; the six backgrounds carry the stages' buildings.
        BuildingManager bm = Root("BuildingManager", false, typeof(BuildingManager)).GetComponent<BuildingManager>();
        Transform canvas = ui.transform;
        Kids(bm, "-tutorial01=Tutorial1 -tutorial02=Tutorial2 -tutorial03=Tutorial3 -tutorial04=Tutorial4 -tutorialCompletePopup=TutorialComplete", canvas);
        Step(bm, "tutorial01", ui.Attack, bm.Tutorial01Progress);
        Step(bm, "tutorial02", bm.Tutorial02Progress, ui.TouchBlockOff);
        Step(bm, "tutorial03", ui.ShieldOn, bm.Tutorial03Progress);
        Step(bm, "tutorial04", ui.Jump, bm.Tutorial04Progress, gm.SkillActionOver);
        Step(bm, "tutorialCompletePopup", ui.GoMainUI);
        Set(bm, "tutorialBuildingSrc", BuildingPrefab("TutorialBuilding", prefabs, typeof(Building), 2, new[] { typeof(WoodEffect) }, false),
            "itemSrc", BuildingPrefab("ItemBox", prefabs, typeof(BuildingItem), 1, new[] { typeof(FloorBreakEffect) }, false));

        Transform stages = Root("Stages", false).transform;
        Type[] infos = { typeof(StageForestInfo), typeof(StageDeepSeatInfo), typeof(StageSkyInfo), typeof(StageDesertInfo), typeof(StageSteamPunkInfo), typeof(StageHellInfo) };
        GameObject[] backgrounds = new GameObject[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            backgrounds[i] = Go(infos[i].Name.Substring(5, infos[i].Name.Length - 9), stages, infos[i]);
            Component info = backgrounds[i].GetComponent(infos[i]);
            Kids(info, Fields(infos[i], typeof(ParticleSystem)));
            foreach (string[] b in stageBuildings[i].Split(';').Select(s => s.Split(' ')))
            {
                Type type = b.Length > 3 ? typeof(Building).Assembly.GetType(b[3]) : typeof(Building);
                Type[] effects = b[2].Split(',').Select(e => typeof(Building).Assembly.GetType(e)).ToArray();
                string name = char.ToUpperInvariant(b[0][0]) + b[0].Substring(1, b[0].Length - 4);
                Set(info, b[0], BuildingPrefab(name, prefabs, type, int.Parse(b[1]), effects, b[0].StartsWith("boss")));
            }
        }
        Set(bm, "backGroundObjs", backgrounds);
        BossParts(backgrounds, prefabs);

        // The ground the buildings land on, its top at -3, just under the hero's floor line: a hero falling
        // onto it is snapped back up to -2.9 by Character, so he never rests on it. A kinematic body, since
        // Character reads the other body of a collision; tagged so that Building knows it.
        GameObject ground = Root("Ground", false, typeof(Rigidbody2D), typeof(BoxCollider2D));
        ground.tag = "Ground";
        ground.transform.position = new Vector3(0, -3.5f, 0);
        ground.GetComponent<Rigidbody2D>().isKinematic = true;
        ground.GetComponent<Rigidbody2D>().gravityScale = 0;
        ground.GetComponent<BoxCollider2D>().size = new Vector2(40, 1);
        Activate();
    }

    /// The HUD (score, wave and progress, hearts, floor HP, combo, stage banner, controls), the pause,
    /// game-over, revive and game-clear panels, and the UI prefabs.
    static UIGameManager GameUI(Camera cam, EventSystem events, PlayerController pc, Transform uiPrefabs)
    {
        UIGameManager ui = Root("UIGameManager", true, typeof(Canvas), typeof(UIGameManager)).GetComponent<UIGameManager>();
        RectTransform canvas = (RectTransform)ui.transform;
        canvas.sizeDelta = new Vector2(1080, 1920);
        Set(ui, "uiCamera", cam, "eventSystem", events, "myCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        Kids(ui, "mainObj=Main -pausePopupObj=PausePopup -scoreObj=GameOver -onemorePopup=OneMorePopup -gameclearCanvasGroup=GameClear"
            + " bloodScreenImage=BloodScreen whiteScreenImage=WhiteScreen blackScreenImage=BlackScreen -touchblockObj=TouchBlock", canvas);
        Transform main = G(ui, "mainObj").transform;
        Set(ui, "mainCanvasGroup", Comp<CanvasGroup>(main.gameObject));
        Kids(ui, "scoreText=Score waveNumText=Wave gameProgressTopImage=Progress coinUITrans=Coins diamondUITrans=Diamonds hearts*4=Heart blanks*4=Blank"
            + " floorHpObj=FloorHp comboCanvas=Combo -stageNameCanvasGroup=StageName -bossMessageTrans=BossMessage -bossMessageShadowTrans=BossMessageShadow"
            + " heartPivotTrans=HeartPivot damagePosTrans=Damages particle=HeartParticle", main);
        Kids(ui, "getItemDirectionManager=GetItemDirection", canvas);   // also at game over, when Main is hidden
        Set(ui, "heartTargetTrans", main.Find("Heart4"), "stageNameTrans", G(ui, "stageNameCanvasGroup"));
        Kids(ui, "waveArrowRectTransform=WaveArrow", G(ui, "gameProgressTopImage").transform);
        Kids(ui, "floorHpBarTrans=HpBar floorHpTopImage=HpFill floorHpText=HpText", G(ui, "floorHpObj").transform);
        Kids(ui, "comboTrans=ComboScale", G(ui, "comboCanvas").transform);
        Kids(ui, "comboTextPro=ComboText", G(ui, "comboTrans").transform);
        G(ui, "comboTextPro").GetComponent<TextMeshProUGUI>().colorGradientPreset = new TMP_ColorGradient();
        Color[] combo = { Color.white, new Color(1, 0.9f, 0), Color.red };
        Set(ui, "gradientLeftColor", combo, "gradientRightColor", combo, "outlineColor", combo);
        Kids(ui, "waveTextText=StageWave stageNameText=StageTitle gameStartTextTrans=GameStartText", G(ui, "stageNameCanvasGroup").transform);

        // The controls: attack (slide up: the weapon skill), jump (held: ready; slide up: the slash), shield,
        // the side buttons and a swipe area for the lanes, pause.
        ui.jumpSlideCustomButton = Control("JumpButton", main, ui.JumpReady, ui.Jump, pc.SlideJumpSkill);
        Set(ui, "attackSlideCustomButton", Control("AttackButton", main, ui.Attack, null, ui.SkillOn),
            "shieldCustomButton", Control("ShieldButton", main, ui.ShieldOn, ui.ShieldOff, null),
            "leftMoveBtnTrans", Control("LeftButton", main, pc.MoveLeft, null, null), "rightMoveBtnTrans", Control("RightButton", main, pc.MoveRight, null, null));
        ui.shieldSlideCustomButton = G(ui, "shieldCustomButton").GetComponent<CustomButton>();
        Kids(ui, "shieldCooltimeImage=CoolTime", G(ui, "shieldCustomButton").transform);
        Swipe swipe = Add<Swipe>("SwipeArea", main);
        swipe.swipeLeft.AddListener(pc.MoveLeft);
        swipe.swipeRight.AddListener(pc.MoveRight);
        OnClick(Go("PauseButton", main), ui.GamePause);

        Transform pause = G(ui, "pausePopupObj").transform;
        OnClick(Go("ResumeButton", pause), ui.GamePause);
        OnClick(Go("RestartButton", pause), ui.GameRestart);
        OnClick(Go("HomeButton", pause), ui.GoMainUI);
        Kids(ui, "soundOn=SoundOnButton>SoundOn soundOff=SoundOffButton>SoundOff musicOn=MusicOnButton>MusicOn musicOff=MusicOffButton>MusicOff", pause);

        Transform over = G(ui, "scoreObj").transform;
        Kids(ui, "gameoverText=Title otlImage=Hero endScoreText=FinalScore getCoinTotalText=CoinsEarned getCoinDouble=DoubleCoin getCoinNotDouble=NotDoubleCoin"
            + " getAdsCoinBtnObj=AdCoinButton>ShowADSGetCoin getAdsCoinBtnObjNoAds=NoAdCoinButton>ShowADSGetCoin -gotAdsCoinBtnObj=GotAdCoins", over);
        G(ui, "gameoverText").GetComponent<Text>().text = "GAME OVER";
        Kids(ui, "getCoinADSRatioText=AdRatio getCoinADSValueText=AdCoins", G(ui, "getAdsCoinBtnObj").transform);
        Kids(ui, "getCoinADSRatioText2=AdRatio", G(ui, "getAdsCoinBtnObjNoAds").transform);
        OnClick(Go("HomeButton", over), ui.GoMainUI);
        OnClick(Go("RestartButton", over), ui.GameRestart);
        OnClick(Go("LeaderboardButton", over), ui.SocialLeaderBoard);
        OnClick(Go("FacebookButton", over), ui.OpenURLFacebook);
        OnClick(Go("YoutubeButton", over), ui.OpenURLYouTube);

        GameObject oneMore = G(ui, "onemorePopup");
        Set(ui, "onemorePopupCanvasGroup", Comp<CanvasGroup>(oneMore));
        Kids(ui, "onemoreTimeLimitImage=TimeLimit noThanksGroup=NoThanksButton>OneMoreNoThanks", oneMore.transform);
        OnClick(Go("YesButton", oneMore.transform), ui.OneMoreYes);
        Kids(ui, "-fireworksParticleObj=Fireworks creditTrans=Credits -skipBtn=SkipButton>GameClearSkip", G(ui, "gameclearCanvasGroup").transform);

        Kids(ui.getItemDirectionManager, "imageSrc=ItemIcon", uiPrefabs);
        Comp<GetItemDirectionMove>(Comp<Image>(G(ui.getItemDirectionManager, "imageSrc")).gameObject);
        Set(ui.getItemDirectionManager, "coinTarget", G(ui, "coinUITrans"), "diamondTarget", G(ui, "diamondUITrans"));
        foreach (string f in new[] { "damageTextSrc", "damageBonusTextSrc", "damageCriticalTextSrc" })
            Set(ui, f, Go(f.Substring(0, f.Length - 3), uiPrefabs, typeof(TextMeshProUGUI), typeof(DamageText), typeof(AutoDestroy)));
        Set(ui, "getCoinMsgObjSrc", Go("CoinText", uiPrefabs, typeof(Text), typeof(CoinText), typeof(AutoDestroy)));
        HeartMove heart = Add<HeartMove>("Heart", uiPrefabs);
        heart.animationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        Set(ui, "heartSrc", heart);
        return ui;
    }

    /// A CustomButton with its icon, slide fill and slide knob, calling down/up/slide.
    static CustomButton Control(string name, Transform parent, UnityAction down, UnityAction up, UnityAction slide)
    {
        CustomButton b = Comp<CustomButton>(Go(name, parent, typeof(Image)));
        Kids(b, "targetImage=Icon targetSlideImage=SlideFill" + (slide != null ? " slideRectransform=Slide" : ""));
        Func<UnityAction, UnityEvent> ev = a => { UnityEvent e = new UnityEvent(); if (a != null) e.AddListener(a); return e; };
        return Set(b, "onDownEvent", ev(down), "onUpEvent", ev(up), "onSlideEvent", ev(slide));
    }

    /// A tutorial step's button (the panel's name + "Button") on the BuildingManager's panel of that field:
    /// the action it teaches, then the step's progress. The touch is blocked until the second step; the last
    /// step's time, frozen by BuildingManager, runs again through GameManager.SkillActionOver.
    static void Step(BuildingManager bm, string field, params UnityAction[] actions)
    {
        GameObject panel = G(bm, field);
        GameObject g = Go(panel.name + "Button", panel.transform);
        foreach (UnityAction a in actions) OnClick(g, a);
    }

    /// One prefab per field under the prefabs root, each destroying itself after a while (of real time
    /// when unscaled: the skills play while time stands still).
    static void Effects(Component owner, Transform prefabs, string fields, bool unscaled = false)
    {
        Kids(owner, fields, prefabs);
        foreach (string f in fields.Split(' ')) Comp<AutoDestroy>(G(owner, f)).isUnscaleTime = unscaled;
    }

    /// An animation clip's events as the Animator would fire them: "SECONDS Method" entries, each sent
    /// (SendMessage) to the object's behaviours that long after it is enabled, in real time when unscaled.
    public class ClipEvents : MonoBehaviour
    {
        public bool unscaled;
        public string[] events;

        void OnEnable() { StartCoroutine(Play()); }

        System.Collections.IEnumerator Play()
        {
            float t = 0;
            foreach (string[] e in events.Select(e => e.Split(' ')))
            {
                for (; t < float.Parse(e[0], System.Globalization.CultureInfo.InvariantCulture); t += unscaled ? Time.unscaledDeltaTime : Time.deltaTime) yield return null;
                SendMessage(e[1]);
            }
        }
    }

    static GameObject Clip(GameObject g, bool unscaled, params string[] events)
    {
        ClipEvents c = Comp<ClipEvents>(g);
        c.unscaled = unscaled;
        c.events = events;
        return g;
    }

    /// The weapon skills' effects: the thunder of the critical buff (its clip strikes the floors above),
    /// the dragon head of the gigantic, the axe men, sparks and explosion of the one-punch, the magic
    /// circle (three sprites) and bomb of the flame spell.
    static void SkillParts(WeaponBase weapon, Transform prefabs)
    {
        Effects(weapon, prefabs, "axeMan01Src axeMan02Src axeMan03Src axeMan04Src redSparkSrc01 redSparkSrc02 redSparkSrc03 superExplosionSrc dragonHeadObj", true);
        foreach (string f in new[] { "axeMan01Src", "axeMan02Src", "axeMan03Src", "axeMan04Src" }) Comp<Animator>(G(weapon, f));
        GameObject circle = Go("MagicCircle", prefabs);
        for (int i = 1; i <= 3; i++) Add<SpriteRenderer>("Sprite" + i, circle.transform);
        Comp<MagicCircle>(circle);
        Set(weapon, "magicCircleSrc", circle, "magicBombSrc", Go("MagicBomb", prefabs, typeof(Animator)), "dragonSprite", Resources.Load<Sprite>("Weapon/dragon"));
        ThunderParticle thunder = Go("Thunder", prefabs, typeof(ThunderParticle)).GetComponent<ThunderParticle>();
        Effects(thunder, prefabs, "thunderBombSrc thunderDustSrc", true);
        Comp<AutoDestroy>(Clip(thunder.gameObject, true, "0 ThunderDust", "0.1 OnCharacterWhite", "0.2 Blink", "0.4 ThunderBomb", "0.5 OnCharacterBlink")).isUnscaleTime = true;
        Set(weapon, "thunderParticleObj", thunder);
    }

    /// The bosses' attack parts: the rose's vines (one a lane; the clip opens the stem's trigger for a
    /// moment), the submarine's poison bombs on the "Floor" layer (the shield turns them aside) hanging
    /// from a point under it, and the effect the hell boss leaves when it breaks.
    static void BossParts(GameObject[] backgrounds, Transform prefabs)
    {
        GameObject vine = Go("Vine", prefabs, typeof(AutoDestroy));
        vine.GetComponent<AutoDestroy>().duration = 1.5f;
        GameObject stem = Clip(Go("Stem", vine.transform, typeof(Animator), typeof(BoxCollider2D), typeof(Vine)), false, "0.3 EnableCollider", "0.35 ParticlePlay", "0.8 DisableCollider");
        BoxCollider2D box = stem.GetComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(2, 3);
        box.offset = new Vector2(0, 1.55f);
        Set(stem.GetComponent<Vine>(), "col", box);
        Set(G(backgrounds[0].GetComponent<StageForestInfo>(), "bossRoseSrc").GetComponent<BuildingRoseBoss>(), "vineSrc", vine);

        GameObject bomb = Go("PoisonBomb", prefabs, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(PoisonEffect), typeof(FloorPoison));
        bomb.layer = FloorLayer;
        bomb.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
        Add<SpriteRenderer>("Sprite", bomb.transform).transform.localScale = new Vector3(1.5f, 1.5f, 1);
        Effects(bomb.GetComponent<PoisonEffect>(), prefabs, "tempParticle");
        Transform submarine = G(backgrounds[1].GetComponent<StageDeepSeatInfo>(), "bossSrc").transform;
        Transform point = Go("BombPoint", submarine).transform;
        point.localPosition = new Vector3(0, -1.2f, 0);
        Set(submarine.GetComponent<BuildingBossSubmarine>(), "poisonBuildSrc", bomb, "spawnPosTrans", point);

        GameObject devil = Clip(Go("DevilDestroy", prefabs, typeof(DevilDestroyEffect), typeof(AutoDestroy)), false, "0.5 Bomb");
        devil.GetComponent<AutoDestroy>().duration = 2;
        Kids(devil.GetComponent<DevilDestroyEffect>(), "bossObj=Devil particles*3=Explosion");
        Set(G(backgrounds[5].GetComponent<StageHellInfo>(), "bossSrc").transform.Find("Floor1").GetComponent<DevilEffect>(), "effect", devil);
    }

    /// The names of a type's serialized fields of one type, for Kids.
    static string Fields(Type owner, Type type)
    {
        return string.Join(" ", owner.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.FieldType == type).Select(f => f.Name));
    }

    /// A building prefab: a falling body with floors stacked from its pivot up, each a collider on the
    /// "Floor" layer with its sprite, its break effect and 20 HP units (a boss's floor 100, with an
    /// Animator and three sprites).
    static GameObject BuildingPrefab(string name, Transform prefabs, Type type, int floors, Type[] effects, bool boss)
    {
        GameObject b = Go(name, prefabs, typeof(Rigidbody2D), type);
        b.GetComponent<Rigidbody2D>().mass = 100;
        for (int i = 0; i < floors; i++)
        {
            GameObject f = Go("Floor" + (i + 1), b.transform, typeof(BoxCollider2D), effects[i % effects.Length], typeof(Floor));
            f.layer = FloorLayer;
            f.transform.localPosition = new Vector3(0, FloorHeight * (i + 0.5f), 0);
            f.GetComponent<BoxCollider2D>().size = new Vector2(FloorWidth, FloorHeight);
            f.GetComponent<Floor>().hp = boss ? 100 : 20;
            for (int s = 0; s < (boss ? 3 : 1); s++) Add<SpriteRenderer>("Sprite" + (s + 1), f.transform).transform.localScale = new Vector3(FloorWidth, FloorHeight, 1);
            if (boss) Comp<Animator>(f);
        }
        return b;
    }

    /// The stage select's buttons: the first stage is always open; stage n+1 opens once stage n is cleared
    /// (GameStartPopup.Refresh), its locked button showing until then.
    static void StageButtons(UIMainManager ui, GameStartPopup popup)
    {
        OnClick(Go("Stage1Button", popup.transform), () => popup.SetStage(0));
        GameObject[] open = new GameObject[5], locked = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            int stage = i + 1;
            open[i] = OnClick(Go("Stage" + (stage + 1) + "Button", popup.transform), () => popup.SetStage(stage)).gameObject;
            locked[i] = Go("Stage" + (stage + 1) + "Locked", popup.transform);
        }
        Set(popup, "activeBtnObjs", open, "inActiveBtnObjs", locked);
    }
}
