/*
 * Plays short UI and battle sounds by fixed clip index through the scene's GameMusicManager. Each
 * play method passes its constant to PlaySound. PlaySound checks the sound setting, finds the
 * manager by object name on every call, and returns without playing if the array has no clip at
 * that index.
 */
using UnityEngine;

/*
 * 音效，经场景中的 GameMusicManager.PlaySound(index) 播放
 * audios_music 中的编号（背景音乐从 9 开始）：
 *   0 按钮，1 页签/关闭，2 点击，3 我方普攻，4 敌方普攻，5 任务/邮件奖励，6 战斗掉落，7 技能
 * 声音关闭（GetSoundStatus() == 1）时不播放；该编号没有音效时什么也不做
 */
public static class GameSoundManager {

    private const int SOUND_BTN = 0;
    private const int SOUND_TAB = 1;
    private const int SOUND_CLICK = 2;
    private const int SOUND_HIT_ME = 3;
    private const int SOUND_HIT_ENEMY = 4;
    private const int SOUND_REWARD1 = 5;
    private const int SOUND_REWARD2 = 6;
    private const int SOUND_SKILL = 7;

    public static void playBtn()
    {
        PlaySound(SOUND_BTN);
    }

    public static void playTab()
    {
        PlaySound(SOUND_TAB);
    }

    public static void playClick()
    {
        PlaySound(SOUND_CLICK);
    }

    public static void playHit_me()
    {
        PlaySound(SOUND_HIT_ME);
    }

    public static void playHit_enemy()
    {
        PlaySound(SOUND_HIT_ENEMY);
    }

    public static void playHit_skill(string skillName)
    {
        // 普攻或不认识的技能名用普攻音效
        int index;
        // Besides the cases above, a null name also falls back to the hit sound. So does a
        // skillIndex that GameTextManager.Set_skillIndex has not yet filled.
        if (skillName != null && GameTextManager.skillIndex != null
            && GameTextManager.skillIndex.TryGetValue(skillName, out index) && index > 0)
        {
            PlaySound(SOUND_SKILL);
        }
        else
        {
            PlaySound(SOUND_HIT_ME);
        }
    }

    public static void playReward1()
    {
        PlaySound(SOUND_REWARD1);
    }

    public static void playReward2()
    {
        PlaySound(SOUND_REWARD2);
    }

    private static void PlaySound(int index)
    {
        // Any status other than 0 is silent, not only 1.
        if (GameDataManager.GetSoundStatus() != 0)
        {
            return;
        }
        // Looked up by name on every call, so an active object named GameMusicManager must exist
        // when a sound is played.
        GameMusicManager musicManager = GameObject.Find("GameMusicManager").GetComponent<GameMusicManager>();
        if (index >= musicManager.audios_music.Length || musicManager.audios_music[index] == null)
        {
            return;
        }
        musicManager.PlaySound(index);
    }
}
