// Stand-in for the game's server: the users' state and the reply to each path of the client's
// MNetManager. Every reply is {code, msg, data}; data holds the fields its callback reads, with the
// JSON token type its model class (src/metadata.cs and friends) expects. 10000 coins are 1 yuan.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LitJson;

namespace GameServer;

class User
{
    public string Id, Device, Group, Phone = "", WxName, WxHead, WxOpenId, SignedOn, Today = "";
    public bool IsNew = true;
    public int Coins, Level = 1, Correct, Streak, Combo, Videos, VideoCoins, PinCoins, Draws, Packets;
    public int TodayRight, Signed, Scholar, ChatSeen, BarrageAt, FloatSeq;
    public HashSet<string> LoginDays = new HashSet<string>(), Done = new HashSet<string>();
    public Dictionary<string, int> TierUsed = new Dictionary<string, int>();
    public List<Lot> Lots = new List<Lot>();
    public List<Wd> Withdrawals = new List<Wd>();
    public List<Float> Floats = new List<Float>();
    public List<Msg> Chat = new List<Msg>();
}

/// <summary>A lottery chance (streak, or a day's 10th/30th right answer) and what its draw gave.</summary>
class Lot { public int Id; public string Source, Cash; public DateTime Expires, PrizeExpires; public bool Drawn, Withdrawn; }

class Wd { public int Id; public string Amount, Day; public int Coins; public bool Pin, Told; }
class Float { public string Id; public int Reward, Place; }
class Msg { public int Id; public string Name, Text, Type, MissionId; }
/// <summary>A withdrawal amount: coins it costs, video coins (group A), login days and grade it needs.</summary>
class Tier { public string Id, Reward, Tips; public int Coins, Need, Login, Grade, Limit = 1; public bool Once; }

class Game
{
    const int ComboTarget = 5, PinTarget = 3000, Base = 500, NewUserReward = 3000, PinStep = 1000;

    static readonly Tier[] Tiers =
    {
        new Tier { Id = "withdraw_0.3", Reward = "0.3", Coins = 3000, Tips = "新人", Once = true },
        new Tier { Id = "withdraw_1", Reward = "1", Coins = 10000, Tips = "登录3天", Need = 3, Login = 3 },
        new Tier { Id = "withdraw_5", Reward = "5", Coins = 50000, Tips = "等级10级", Need = 10, Grade = 10 },
        // Many a day, so the panel always has a tier with restCount > 0 (PopWithDraw indexes the first one).
        new Tier { Id = "withdraw_300", Reward = "300", Coins = 3000000, Tips = "等级30级", Need = 100, Grade = 30, Limit = 99 },
    };

    // Wheel cells, drawSort = index + 1: type 1 is a withdrawal chance in yuan, type 2 coins.
    static readonly (int Type, string Cash, int Coins)[] Cells =
    {
        (1, "0.3", 0), (2, null, 500), (1, "1", 0), (2, null, 1000), (1, "0.5", 0), (2, null, 2000), (1, "2", 0), (2, null, 3000),
    };

    static readonly (string Topic, string A, string B, string Answer)[] Questions =
    {
        ("熊猫最喜欢吃的食物是什么？", "竹子", "苹果", "A"),
        ("一年有多少个月？", "10个", "12个", "B"),
        ("太阳从哪个方向升起？", "东方", "西方", "A"),
        ("标准气压下，水的沸点是多少摄氏度？", "100度", "50度", "A"),
        ("中国的首都是哪座城市？", "上海", "北京", "B"),
        ("蜜蜂采花粉酿的是什么？", "蜂蜜", "牛奶", "A"),
        ("一个星期有几天？", "5天", "7天", "B"),
        ("彩虹通常有几种颜色？", "7种", "3种", "A"),
        ("企鹅主要生活在哪里？", "沙漠", "南极", "B"),
        ("“春眠不觉晓”的下一句是？", "处处闻啼鸟", "夜来风雨声", "A"),
    };

    static readonly string[] Names = { "小明", "阿花", "大壮", "小红", "老王", "晴天", "可乐", "木木" };
    static readonly string[] Lines = { "{0}刚刚提现了0.3元", "{0}连对5题抽中了1元", "{0}领取了零花钱0.3元", "{0}今天答对了30题" };

    readonly object gate = new object();
    readonly string files;
    readonly Dictionary<string, User> byDevice = new Dictionary<string, User>(), byId = new Dictionary<string, User>();
    int nextUser = 100001, nextLot = 1001, nextWd = 1;

    public Game(string staticUrl) { files = staticUrl; }

    string Img => files + "blank.png";
    static DateTime Now => DateTime.UtcNow.AddHours(8);
    static string TodayKey => (Now + Server.ClockOffset).ToString("yyyy-MM-dd");
    static string Time(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss");
    static string Yuan(int coins) => (coins / 10000m).ToString("0.00", CultureInfo.InvariantCulture);
    static string S(JsonData r, string k) => r != null && r.IsObject && r.ContainsKey(k) && r[k] != null ? r[k].ToString() : "";
    static string Reply(int code, string msg, object data) => JsonMapper.ToJson(new { code, msg, data });
    static string Ok(object data) => Reply(0, "success", data);
    static string Fail(int code, string msg) => Reply(code, msg, new { });

    public string Handle(string path, JsonData r)
    {
        lock (gate)
        {
            if (path == "/app_login/api/v1/register") return Register(r);
            var u = Find(r);
            if (u == null) return Fail(1001, "用户不存在，请重新进入游戏");
            Tidy(u);
            switch (path)
            {
                case "/app_login/api/v1/bind": return Bind(u, S(r, "bind_code"));
                case "/app_login/api/v1/bind_check": return u.WxOpenId == null ? Fail(1, "未绑定微信") : Ok(Profile(u));
                case "/app_login/api/v1/unBind": u.WxName = u.WxHead = u.WxOpenId = null; return Ok(Profile(u));
                case "/app_login/api/v1/logout": byId.Remove(u.Id); byDevice.Remove(u.Device); return Ok(new { logout = true });
                case "/app_login/api/v1/info": return Ok(new { luckDraws = new[] { Day(u, 1, "012"), Day(u, 2, "012") }, userGrade = Grade(u.Correct) });
                case "/ques/api/v1/home/page": return Ok(Page(u));
                case "/ques/api/v1/next/info": return Ok(Question(u));
                case "/ques/api/v1/finish": return Ok(new { currentLevel = u.Level.ToString() });
                case "/ques/api/v1/stop/consecutive":
                    u.Streak = 0;
                    if (Open(u, "combo") == null) u.Combo = 0;
                    return Ok(new { consecutiveCount = 0, quesCorrectRewardInfoDto = ComboDto(u) });
                case "/ques/api/v1/cancel/popup": return Ok(new { });
                case "/ques/api/v1/barrage": return Ok(Barrage(u));
                case "/landing/saveData": return Ok(new { });
                case "/mission/api/v1/reward/config": return RewardConfig(u, S(r, "missionId"), S(r, "quesResult"));
                case "/mission/api/v1/submit": return Submit(u, r);
                case "/mission/api/v1/list": return Ok(Tasks(u));
                case "/video/api/v1/finish": return Video(u, S(r, "missionId"));
                case "/withdraw/api/coin/list": return Ok(TierList(u));
                case "/withdraw/api/config/list": return Ok(MoneyConfig(u));
                case "/withdraw/api/v1/get_info": return Ok(Records(u));
                case "/withdraw/api/entry/pay/request_withdraw": return Withdraw(u, S(r, "mission_id"), S(r, "bizType"), S(r, "recordId"));
                case "/chat/api/v1/group/news": return Ok(ChatNews(u, S(r, "lastReqId")));
                case "/chat/api/v1/chat": return ChatSend(u, S(r, "message"));
                case "/act/api/v1/home/page": return Ok(ActPage(u));
                case "/act/api/v1/sign": return Sign(u);
                case "/act/api/v1/mobile/save": return SavePhone(u, S(r, "mobile"));
                case "/act/api/v1/scholar/ship/list": return Ok(new { currentShip = u.Scholar.ToString(), scholarShipDataDtoList = Scholarships(u) });
                case "/act/api/v1/scholar/ship/receive": return ScholarReceive(u, S(r, "missionId"));
                case "/luckDraw/api/v1/config": return Ok(Cells.Select((c, i) => new { drawDesc = c.Type == 1 ? "提现机会" : "红包券", drawSort = i + 1, title = c.Type == 1 ? c.Cash + "元" : c.Coins + "红包券", titleImage = false, titleImageUrl = Img }).ToList());
                case "/luckDraw/api/v1/doLuckDraw": return Draw(u, S(r, "luckRecordId"));
                case "/common/api/v1/red": return Ok(new { mineFlag = MineFlag(u), missionFlag = Tasks(u).Any(t => t.btnStatus == "1" || t.btnStatus == "3") });
            }
            return Fail(404, "未知接口" + path);
        }
    }

    // ---- users ----

    User Find(JsonData r)
    {
        string id = S(r, "userId");
        if (id == "") id = S(r, "user_id");
        if (byId.TryGetValue(id, out var u)) return u;
        return byDevice.TryGetValue(S(r, "device_id"), out u) ? u : null;
    }

    string Register(JsonData r)
    {
        string device = S(r, "device_id");
        if (device == "") return Fail(1, "缺少设备号");
        if (!byDevice.TryGetValue(device, out var u))
        {
            u = new User { Id = (nextUser++).ToString(), Device = device };
            u.Group = int.Parse(u.Id) % 2 == 1 ? "A" : "B";
            for (int i = 0; i < 3; i++) AddFloat(u);
            u.Chat.Add(new Msg { Id = 1, Name = "群主小美", Type = "word", Text = "欢迎来到答题红包群，每天答题领红包！" });
            u.Chat.Add(new Msg { Id = 2, Name = "答题达人", Type = "word", Text = "今天已经提现0.3元啦" });
            u.Chat.Add(new Msg { Id = 3, Name = "群主小美", Type = "redEnvelope", Text = "恭喜发财，大吉大利", MissionId = "chat_red_3" });
            u.Chat.Add(new Msg { Id = 4, Name = "群主小美", Type = "mission", Text = "答对5题领红包", MissionId = "task_answer_5" });
            byDevice[device] = u;
            byId[u.Id] = u;
        }
        Tidy(u);
        return Ok(Profile(u));
    }

    object Profile(User u) => new
    {
        id = u.Id, name = u.WxName ?? "用户" + u.Id, avatar = u.WxHead ?? Img, coin = u.Coins, cash = Yuan(u.Coins),
        is_new = u.IsNew, phone = u.Phone, userGroup = u.Group, wechat = Wechat(u), wechat_openid = u.WxOpenId,
    };

    object Wechat(User u) => u.WxOpenId == null ? null : new
    {
        appid = "wx-standin", nickname = u.WxName, headimgurl = u.WxHead, openid = u.WxOpenId, sex = 1,
    };

    string Bind(User u, string code)
    {
        if (code == "") return Fail(1, "微信授权失败，请重试");
        string tail = code.Length > 4 ? code.Substring(code.Length - 4) : code;
        u.WxName = "微信用户" + tail;
        u.WxHead = Img;
        u.WxOpenId = "o" + u.Id + "_" + tail;
        return Ok(Profile(u));
    }

    /// <summary>Day change, login days, lottery expiry; run before each request of a user.</summary>
    void Tidy(User u)
    {
        if (u.Today != TodayKey) { u.Today = TodayKey; u.TodayRight = 0; }
        u.LoginDays.Add(TodayKey);
        foreach (var l in u.Lots.Where(l => !l.Drawn && l.Expires <= Now && l.Source == "combo").ToList())
        {
            l.Source = "combo-expired";
            u.Combo = 0;
        }
    }

    static int Grade(int correct) => 1 + correct / 5;
    Lot Last(User u, string source) => u.Lots.LastOrDefault(l => l.Source == source);
    static bool Open(Lot l) => l != null && !l.Drawn && l.Expires > Now;
    Lot Open(User u, string source) { var l = Last(u, source); return Open(l) ? l : null; }

    void AddLot(User u, string source) => u.Lots.Add(new Lot { Id = nextLot++, Source = source, Expires = Now + Server.LotteryLife });

    static Float FloatOf(User u, string mission) => u.Floats.FirstOrDefault(x => mission == x.Id || mission == x.Id + "_video");

    /// <summary>A new packet takes the first place that none holds; the list stays in the order of the places.</summary>
    void AddFloat(User u)
    {
        u.FloatSeq++;
        int place = Enumerable.Range(0, u.Floats.Count + 1).First(p => u.Floats.All(f => f.Place != p));
        u.Floats.Insert(place, new Float { Id = "float_" + u.FloatSeq, Reward = 200 + 100 * (u.FloatSeq % 3), Place = place });
    }

    int Rest(User u, Tier t) => t.Limit - u.TierUsed.GetValueOrDefault(Key(t));
    string Key(Tier t) => t.Once ? t.Id : t.Id + "@" + TodayKey;
    Tier NextTier(User u) => Tiers.FirstOrDefault(t => Rest(u, t) > 0) ?? Tiers[Tiers.Length - 1];

    bool MineFlag(User u) =>
        u.Lots.Any(l => Open(l) || (l.Cash != null && !l.Withdrawn && l.PrizeExpires > Now))
        || (Rest(u, Tiers[0]) > 0 && u.Coins >= Tiers[0].Coins);

    // ---- answer page ----

    object ComboDto(User u)
    {
        var lot = Open(u, "combo");
        return new
        {
            consecutiveMissionId = "consecutive_reward", consecutiveRate = lot != null ? 1.0 : (double)u.Combo / ComboTarget,
            tips = lot != null ? "连对红包已解锁，点击抽奖提现" : "再连对" + (ComboTarget - u.Combo) + "题可抽奖提现",
            target = ComboTarget, current = lot != null ? ComboTarget : u.Combo,
            receiveFailureTime = lot == null ? null : Time(lot.Expires), recordId = lot?.Id.ToString(),
        };
    }

    /// <summary>
    /// A day's lottery chance (grade 1: 10 right answers today, grade 2: 30) as a board, task or my-page
    /// row; codes gives btnStatus for not reached, open and drawn/expired.
    /// </summary>
    TaskRow Day(User u, int grade, string codes, string taskId = "")
    {
        int target = grade == 1 ? 10 : 30;
        var lot = Last(u, "day" + grade + "@" + TodayKey);
        bool open = Open(lot);
        return new TaskRow
        {
            btnStatus = codes[lot == null ? 0 : open ? 1 : 2].ToString(), current = Math.Min(u.TodayRight, target), total = target,
            target = target, desc = "今日答对" + target + "题可抽奖提现", missionId = "day_withdraw_" + grade, taskId = taskId,
            reward = "抽奖", opportunity = true, recordId = open ? lot.Id.ToString() : null, receiveFailureTime = open ? Time(lot.Expires) : null,
        };
    }

    object Page(User u)
    {
        var t = NextTier(u);
        return new
        {
            videoFlag = 10, videoShow = u.Group == "A", userGroup = u.Group, isNew = u.IsNew, coin = u.Coins,
            floatCoinList = u.Floats.Select(f => new { missionId = f.Id, videoMissionId = f.Id + "_video", reward = f.Reward }).ToList(),
            tips = u.Coins >= t.Coins ? "已可提现" + t.Reward + "元，快去提现吧" : "再赚" + Yuan(t.Coins - u.Coins) + "元即可提现" + t.Reward + "元",
            target = t.Reward, canWithdraw = u.Coins >= t.Coins,
            dayWithdrawInfos = new[] { Day(u, 1, "012"), Day(u, 2, "012") },
            dayTips = "今日已答对" + u.TodayRight + "题，答对10题、30题各有一次抽奖提现机会",
            pinMoney = !u.IsNew, pinMoneyBtnStatus = u.Videos > 0, pinMoneyCash = Yuan(u.PinCoins),
            pinMoneyTips = u.Videos == 0 ? "看视频开启零花钱" : u.PinCoins >= PinTarget ? "零花钱可提现0.3元" : "再攒" + (PinTarget - u.PinCoins) + "金币可提现0.3元",
            currentLevel = u.Level.ToString(), correctCount = u.Correct, consecutiveCount = u.Streak,
            quesCorrectRewardInfoDto = ComboDto(u),
        };
    }

    object Question(User u)
    {
        var q = Questions[(u.Level - 1) % Questions.Length];
        return new
        {
            currentLevel = u.Level.ToString(), topic = q.Topic, answer = q.Answer, voice = files + "silent.wav",
            optionals = new[] { new { optional = q.A, part = "A" }, new { optional = q.B, part = "B" } },
            correctCount = u.Correct, consecutiveCount = u.Streak, quesCorrectRewardInfoDto = ComboDto(u),
        };
    }

    int Bonus(User u) => Base * Math.Min(u.Streak + 1, 5) / 10;
    int RightReward(User u) => u.IsNew ? NewUserReward : Base + Bonus(u);

    string RewardConfig(User u, string mission, string result)
    {
        if (mission != "answer_correct_reward")
        {
            return Ok(new { rewardCoin = FloatOf(u, mission)?.Reward ?? 0 });
        }
        if (result == "2")
            return Ok(new { rewardCoin = Base, errorTips = "答错了！看视频复活可保留连对并领取红包", consecutiveCount = u.Streak });
        int after = u.Correct + 1;
        return Ok(new
        {
            rewardCoin = RightReward(u), consecutiveCount = u.Streak + 1, consecutiveCoin = u.IsNew ? 0 : Bonus(u),
            percent = u.IsNew ? null : (Math.Min(u.Streak + 1, 5) / 10.0).ToString("0.00", CultureInfo.InvariantCulture),
            userUpGrade = after % 5 == 0, userGrade = Grade(after),
            gradePercent = (after % 5 / 5.0).ToString("0.00", CultureInfo.InvariantCulture),
            extTips = "再答对" + (5 - after % 5) + "题升级",
        });
    }

    object Rewarded(User u, int delta, int pin, bool popUps) => new
    {
        coin_delta = delta, current_coin = u.Coins, showPopUps = popUps,
        rewardTips = "已累计答对" + u.Correct + "题，继续加油", pinMoneyPop = pin > 0, pinMoneyAnimation = pin > 0,
        pinMoneyCash = Yuan(u.PinCoins), pinMoneyCashDelta = Yuan(pin), withdraw = u.Coins >= NextTier(u).Coins,
        beyond = Math.Min(99, 60 + u.Correct) + "%", avatarList = new List<string> { Img, Img, Img },
    };

    int Pin(User u, bool video)
    {
        if (!video || u.PinCoins >= PinTarget) return 0;
        u.PinCoins += PinStep;
        return PinStep;
    }

    string Submit(User u, JsonData r)
    {
        string mission = S(r, "missionId");
        int multi = S(r, "multi") == "2" ? 2 : 1;
        if (mission == "answer_correct_reward") return Answer(u, S(r, "quesCount"), S(r, "quesResult"), multi);
        if (S(r, "taskId") != "" || mission.StartsWith("task_")) return TaskReward(u, mission, multi);
        var f = FloatOf(u, mission);
        if (f != null)
        {
            u.Floats.Remove(f);
            return Pay(u, f.Reward * (mission == f.Id ? multi : 2), 0);
        }
        if (mission.StartsWith("chat_red_") && u.Chat.Any(c => c.MissionId == mission))
        {
            if (!u.Done.Add(mission)) return Fail(1, "红包已领取");
            return Pay(u, 300 * multi, 0);
        }
        return Fail(1, "任务不存在");
    }

    /// <summary>A red packet paid: its coins, and one more packet towards the chat.</summary>
    string Pay(User u, int delta, int pin)
    {
        u.Coins += delta;
        u.Packets++;
        return Ok(Rewarded(u, delta, pin, false));
    }

    string Answer(User u, string count, string result, int multi)
    {
        if (count != "" && count != u.Level.ToString()) return Fail(1, "本题已作答");
        int delta = 0, pin = 0;
        if (result == "2")
        {
            u.Streak = 0;
            if (Open(u, "combo") == null) u.Combo = 0;
        }
        else if (result == "3")
        {
            delta = Base * multi;
            pin = Pin(u, true);
        }
        else
        {
            delta = RightReward(u) * multi;
            pin = Pin(u, multi == 2);
            u.Streak++;
            u.Correct++;
            u.TodayRight++;
            if (Open(u, "combo") == null && ++u.Combo >= ComboTarget) { u.Combo = ComboTarget; AddLot(u, "combo"); }
            if (u.TodayRight == 10) AddLot(u, "day1@" + TodayKey);
            if (u.TodayRight == 30) AddLot(u, "day2@" + TodayKey);
            if (u.Correct % 3 == 0 && u.Floats.Count < 3) AddFloat(u);
        }
        u.Coins += delta;
        if (delta > 0) u.Packets++;
        u.IsNew = false;
        u.Level++;
        return Ok(Rewarded(u, delta, pin, result != "2" && u.Correct % 2 == 1));
    }

    // ---- tasks, lottery ----

    List<TaskRow> Tasks(User u)
    {
        return new List<TaskRow>
        {
            Day(u, 1, "230", "0"),
            Row(u, "task_answer_5", "1", "答对5题", u.Correct, 5, 500),
            Row(u, "task_video_3", "2", "观看3次视频", u.Videos, 3, 800),
            Row(u, "task_answer_20", "3", "答对20题", u.Correct, 20, 2000),
            Day(u, 2, "230", "4"),
        };
    }

    TaskRow Row(User u, string id, string taskId, string desc, int current, int total, int coin)
    {
        bool done = u.Done.Contains(id);
        return new TaskRow
        {
            missionId = id, taskId = taskId, desc = done ? desc + "(已领取)" : desc, current = Math.Min(current, total), total = total,
            coin = coin, reward = "+" + Yuan(coin) + "元",
            btnStatus = done ? "4" : current >= total ? "1" : "0",
        };
    }

    string TaskReward(User u, string mission, int multi)
    {
        var row = Tasks(u).FirstOrDefault(t => t.missionId == mission);
        if (row == null) return Fail(1, "任务不存在");
        if (row.btnStatus != "1") return Fail(1, row.btnStatus == "4" ? "奖励已领取" : "任务未完成");
        u.Done.Add(mission);
        return Pay(u, row.coin * multi, Pin(u, multi == 2));
    }

    string Draw(User u, string recordId)
    {
        var lot = u.Lots.FirstOrDefault(l => l.Id.ToString() == recordId && Open(l)) ?? u.Lots.FirstOrDefault(Open);
        if (lot == null) return Fail(1, "暂无抽奖机会，继续答题吧");
        lot.Drawn = true;
        int cell = u.Draws++ * 3 % Cells.Length;
        if (lot.Source == "combo") u.Combo = 0;
        var c = Cells[cell];
        if (c.Type == 1) { lot.Cash = c.Cash; lot.PrizeExpires = Now + Server.LotteryLife; }
        else u.Coins += c.Coins;
        return Ok(new
        {
            drawNum = c.Type == 1 ? c.Cash : Yuan(c.Coins), drawSort = cell + 1, drawType = c.Type,
            recordId = lot.Id, drawTypeDesc = c.Type == 1 ? c.Cash + "元提现机会" : c.Coins + "红包券",
        });
    }

    // ---- withdrawal ----

    object TierList(User u) => new
    {
        coin = u.Coins, videoShow = u.Group == "A", userCurrency = u.VideoCoins,
        dataList = Tiers.Select(t => new { missionId = t.Id, reward = t.Reward, tips = t.Tips, needCurrency = t.Need, restCount = Math.Max(0, Rest(u, t)) }).ToList(),
    };

    object MoneyConfig(User u)
    {
        var formal = u.Lots.Where(l => l.Cash != null && !l.Withdrawn && l.PrizeExpires > Now)
            .Select(l => new MoneyItem { reward = l.Cash, btnFlag = "1", recordId = l.Id.ToString(), tips = "抽奖", receiveFailureTime = Time(l.PrizeExpires), missionId = "luck_cash" })
            .Concat(Tiers.Select(t => new MoneyItem { reward = t.Reward, btnFlag = Rest(u, t) > 0 ? "1" : "0", tips = t.Tips, coin = t.Coins, missionId = t.Id }))
            .ToList();
        var special = u.Withdrawals.Where(w => w.Pin).Select(w => new MoneyItem { reward = w.Amount, btnFlag = "0", tips = "已提现", missionId = "pin_money_0.3" }).ToList();
        return new { formalList = formal, specialList = special };
    }

    object Records(User u) => new
    {
        records = u.Withdrawals.AsEnumerable().Reverse().Select(w => new
        {
            id = w.Id.ToString(), amount = w.Amount + "元", coin = w.Coins.ToString(), requested_day = w.Day, status = 1,
            status_comment = w.Pin ? "零花钱已到账" : "已到账",
        }).ToList(),
    };

    string Paid(User u, string amount, int coins, bool pin)
    {
        var w = new Wd { Id = nextWd++, Amount = amount, Coins = coins, Pin = pin, Day = Time(Now) };
        u.Withdrawals.Add(w);
        return Ok(new
        {
            cash = amount, coin_delta = -coins, current_coin = u.Coins, pinMoneyCash = Yuan(u.PinCoins), withdraw_id = w.Id,
        });
    }

    string Refuse(User u, string type, string msg, int target) => Reply(-525, msg, new
    {
        errorDto = new
        {
            tipType = type, currentLogin = u.LoginDays.Count, totalLogin = 3, todayQusCount = u.TodayRight,
            loginTips = "累计登录3天即可提现1元", userGrade = Grade(u.Correct), gradeTips = "等级达到" + target + "级即可提现",
        },
    });

    string Withdraw(User u, string mission, string biz, string recordId)
    {
        if (u.WxOpenId == null) return Fail(1, "请先绑定微信");
        if (biz == "pinMoney" || mission == "pin_money_0.3")
        {
            if (u.PinCoins < PinTarget) return Fail(2, "零花钱不足0.3元，看视频继续攒吧");
            u.PinCoins -= PinTarget;
            return Paid(u, "0.3", 0, true);
        }
        var prize = u.Lots.FirstOrDefault(l => l.Id.ToString() == recordId && l.Cash != null && !l.Withdrawn && l.PrizeExpires > Now);
        if (prize != null)
        {
            prize.Withdrawn = true;
            return Paid(u, prize.Cash, 0, false);
        }
        var t = Tiers.FirstOrDefault(x => x.Id == mission);
        if (t == null) return Fail(1, "请选择提现金额");
        if (Rest(u, t) <= 0) return Fail(3, "该金额已提现,请继续其他金额提现");
        if (u.LoginDays.Count < t.Login) return Refuse(u, "login", "累计登录" + t.Login + "天才可提现" + t.Reward + "元", 0);
        if (Grade(u.Correct) < t.Grade) return Refuse(u, "grade", "等级达到" + t.Grade + "级才可提现" + t.Reward + "元", t.Grade);
        if (u.Coins < t.Coins) return Fail(4, "红包券不足，继续答题赚红包吧");
        if (u.Group == "A" && u.VideoCoins < t.Need) return Fail(5, "视频币不足，多看视频攒视频币吧");
        u.Coins -= t.Coins;
        if (u.Group == "A") u.VideoCoins -= t.Need;
        u.TierUsed[Key(t)] = u.TierUsed.GetValueOrDefault(Key(t)) + 1;
        return Paid(u, t.Reward, t.Coins, false);
    }

    // ---- videos, chat, barrage ----

    string Video(User u, string mission)
    {
        u.Videos++;
        u.VideoCoins++;
        string tips = mission == "question_tip" ? "已为您排除一个错误答案" : mission == "question_relive" ? "复活成功，连对已保留" : "";
        return Ok(new { tips, videoFlag = 10 });
    }

    /// <summary>The messages after the given id; what is now the last one counts as seen.</summary>
    object ChatData(User u, int after)
    {
        var items = u.Chat.Where(m => m.Id > after).Select(m => new { id = m.Id.ToString(), name = m.Name, message = m.Text, type = m.Type, missionId = m.MissionId, avatar = Img }).ToList();
        u.ChatSeen = u.Chat.Count == 0 ? 0 : u.Chat[u.Chat.Count - 1].Id;
        return new { chat = u.Packets >= 7, groupId = "g" + u.Id, groupName = "本地同城红包群", lastId = u.ChatSeen.ToString(), list = items };
    }

    object ChatNews(User u, string last) => ChatData(u, int.TryParse(last, out var n) ? n : 0);

    string ChatSend(User u, string text)
    {
        if (text.Trim() == "") return Fail(1, "消息不能为空");
        if (u.Packets < 7) return Fail(1, "累计成功领取7个红包即可发言哦");
        u.Chat.Add(new Msg { Id = u.Chat[u.Chat.Count - 1].Id + 1, Name = u.WxName ?? "用户" + u.Id, Type = "word", Text = text });
        return Ok(ChatData(u, u.ChatSeen));
    }

    object Barrage(User u)
    {
        var lines = new List<object>();
        foreach (var w in u.Withdrawals.Where(w => !w.Told)) { w.Told = true; lines.Add(new { avatar = u.WxHead ?? Img, message = "我刚刚成功提现了" + w.Amount + "元" }); }
        while (lines.Count < 5)
        {
            int i = u.BarrageAt++;
            lines.Add(new { avatar = Img, message = string.Format(Lines[i % Lines.Length], Names[i % Names.Length]) });
        }
        return lines;
    }

    // ---- sign-in, scholarship ----

    object ActPage(User u) => new
    {
        phone = u.Phone, scholarShip = u.Scholar.ToString(), sign = u.SignedOn != TodayKey && u.Signed < 7,
        signDay = u.Signed + 1, signRate = u.Signed >= 7 ? "30元话费将充值到" + (u.Phone == "" ? "您的手机" : u.Phone) : "已签到" + u.Signed + "/7天",
    };

    string Sign(User u)
    {
        if (u.Signed >= 7) return Fail(1, "七天签到已完成");
        if (u.SignedOn == TodayKey) return Fail(1, "今天已经签到过了");
        u.Signed++;
        u.SignedOn = TodayKey;
        return Ok(new { currentRate = u.Signed + "/7", showRate = true, signDay = u.Signed });
    }

    string SavePhone(User u, string mobile)
    {
        if (mobile.Length != 11 || mobile[0] != '1' || !mobile.All(char.IsDigit)) return Fail(1, "输入的手机号有误");
        u.Phone = mobile;
        return Ok(new { phone = mobile });
    }

    List<ScholarRow> Scholarships(User u)
    {
        string login = "sch_login@" + TodayKey;
        ScholarRow R(string id, string desc, int reward, int current, int max, bool video) => new ScholarRow
        {
            missionId = id, desc = desc, reward = reward.ToString(), current = Math.Min(current, max), max = max,
            buttonStatus = u.Done.Contains(id) ? "3" : current < max ? "0" : video ? "2" : "1",
        };
        var rows = new List<ScholarRow>
        {
            R(login, "每日登录领奖学金", 5, 1, 1, false),
            R("sch_answer_10", "累计答对10题", 10, u.Correct, 10, true),
            R("sch_video_5", "累计观看5次视频", 15, u.Videos, 5, true),
            R("sch_sign_7", "累计签到7天", 20, u.Signed, 7, true),
        };
        rows[3].showRate = true;
        rows[3].rate = (u.Signed * 100 / 7).ToString();
        return rows;
    }

    string ScholarReceive(User u, string mission)
    {
        var row = Scholarships(u).FirstOrDefault(s => s.missionId == mission);
        if (row == null) return Fail(1, "奖学金任务不存在");
        if (row.buttonStatus == "3") return Fail(1, "奖学金已领取");
        if (row.buttonStatus == "0") return Fail(1, "未达到领取条件");
        u.Done.Add(mission);
        u.Scholar += int.Parse(row.reward);
        return Ok(new
        {
            deltaShip = row.reward, frame = u.Scholar >= 300,
            rate = Math.Min(1.0, u.Scholar / 300.0).ToString("0.00", CultureInfo.InvariantCulture),
        });
    }
}

// Reply rows that are built in steps (same field names and types as the client's classes).
class TaskRow
{
    public int coin, current, total, target;
    public string desc, missionId, recordId, reward, taskId, btnStatus, receiveFailureTime;
    public bool opportunity;
}

class MoneyItem { public string reward, btnFlag, recordId, tips, receiveFailureTime, missionId; public int coin; }

class ScholarRow { public string buttonStatus, desc, missionId, rate, reward; public int current, max; public bool showRate; }
