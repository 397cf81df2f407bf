/*
 * Keeps a scene's nodes, each with a countdown in left_sec_; updateGameScene subtracts the elapsed
 * seconds from every unpaused node and clamps the result at zero.
 */
using System.Collections.Generic;
using static GameClient;

public class SceneNodeInfo
{
    public SSceneNode node_;
    public SGamePlayer player_;
    public float left_sec_;
    public float max_sec_ = 60.0f;
    public bool pause_flag_ = false;
}

public class GameScene
{
    public SSceneData scene_data_;
    public Dictionary<int, SceneNodeInfo> nodes_ = new Dictionary<int, SceneNodeInfo>();
    public Dictionary<int, SGamePlayer> players_ = new Dictionary<int, SGamePlayer>();
    public FieldReward delay_reward_;

    public void updateGameScene(double dsec)
    {
        var it = nodes_.GetEnumerator();
        while(it.MoveNext())
        {
            KeyValuePair<int, SceneNodeInfo> n = it.Current;
            if (n.Value.pause_flag_)
                continue;
            n.Value.left_sec_ -= (float)dsec;
            // For example, 0.5 seconds left with dsec 0.8 gives -0.3, which is stored as 0, so
            // left_sec_ never goes negative.
            if(n.Value.left_sec_ < 0)
            {
                n.Value.left_sec_ = 0;
            }
        }
    }
}
