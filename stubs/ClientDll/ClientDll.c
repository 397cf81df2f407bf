/* Stand-in for ClientDll, the game's own native core (the library ClientImport*.cs bind to). It is
 * not the game: every function ClientImport declares is here with a matching C signature and returns
 * what lets its callers run: 0, NULL or false; createGameClient returns the id it is given;
 * doLoadConfig returns -1, "all configs loaded"; getPropDictionary lists the unit properties the
 * game's code numbers; encode and decode leave the bytes as they are, and
 * filterSensitiveWords the text. A set_* or set* registration function keeps the callback pointer it
 * is handed, in a variable named after it; handleTextInput keeps the
 * text commands for the host (takeTextInputs). Nothing of the game is computed. */
#include <stddef.h>
#include <string.h>

struct fieldInfo { int field_type_, open_flag_, mulitiple_flag_; };

#define CALLBACK(name) void *name##_cb; void name(void *cb) { name##_cb = cb; }

/* The tables that a host fills with a put* setter (not part of ClientDll, as putGlobalVar further on)
 * keep their rows alike from here on: putRow puts a row in place of the one of the same key, else
 * adds it while there is room (addRow adds one at the end, where the rows have no key), and
 * keep_texts copies its texts; NULL empties the table. findRow hands out the row of that key, or NULL;
 * keepRow the row of the given row's key, else puts the given row (where rows gather their rewards). */
static void *put_row(void *rows, int *count, int max, size_t size, const void *row, size_t key_at, size_t key_size)
{
    int i = 0;
    if (row == 0) { *count = 0; return 0; }
    while (i < *count && memcmp((char *)rows + i * size + key_at, (const char *)row + key_at, key_size) != 0) i++;
    if (i == max) return 0;
    if (i == *count) (*count)++;
    return memcpy((char *)rows + i * size, row, size);
}
static void *find_row(void *rows, int count, size_t size, const void *key, size_t key_at, size_t key_size)
{
    for (int i = 0; i < count; i++) if (memcmp((char *)rows + i * size + key_at, key, key_size) == 0) return (char *)rows + i * size;
    return 0;
}
static void *keep_row(void *rows, int *count, int max, size_t size, const void *row, size_t key_at, size_t key_size)
{
    void *kept = row != 0 ? find_row(rows, *count, size, (const char *)row + key_at, key_at, key_size) : 0;
    return kept != 0 ? kept : put_row(rows, count, max, size, row, key_at, key_size);
}
static void *add_row(void *rows, int *count, int max, size_t size, const void *row)
{
    if (row == 0) { *count = 0; return 0; }
    if (*count == max) return 0;
    return memcpy((char *)rows + (*count)++ * size, row, size);
}
/* Lists a table's rows as the core's list getters hand them out (a pointer to each), and counts them. */
static int list_rows(void *rows, int count, size_t size, void **a)
{
    for (int i = 0; i < count; i++) a[i] = (char *)rows + i * size;
    return count;
}
static void keep_texts(char **texts[], int n)
{
    for (int t = 0; t < n; t++) if (*texts[t] != 0) *texts[t] = strdup(*texts[t]);
}
#define KEY_OF(table, key) (size_t)((char *)&table[0].key - (char *)table), sizeof table[0].key
#define putRow(table, count, row, key) put_row(table, &count, sizeof table / sizeof table[0], sizeof table[0], row, KEY_OF(table, key))
#define keepRow(table, count, row, key) keep_row(table, &count, sizeof table / sizeof table[0], sizeof table[0], row, KEY_OF(table, key))
#define addRow(table, count, row) add_row(table, &count, sizeof table / sizeof table[0], sizeof table[0], row)
#define findRow(table, count, key, value) find_row(table, count, sizeof table[0], &(__typeof__(table[0].key)){ value }, KEY_OF(table, key))
#define KEY2(a, b) ((long long)(a) << 32 | (unsigned)(b))
#define TEXTS(...) (char **[]){ __VA_ARGS__ }, sizeof (char **[]){ __VA_ARGS__ } / sizeof (char **)
/* A reward as the core's tables hold it (GameClient.PlayerReward's layout). */
#pragma pack(push, 4)
struct player_reward { unsigned char type; int id; float count; };
#pragma pack(pop)

int createGameClient(int local_client_id) { return local_client_id; }
void *getBuffInfo(int local_cleint_id, int uint_id) { return 0; }
void *getGeneralStory(int local_cleint_id, int scene_type) { return 0; }
void closeGameClient(int local_client_id) { }
int loadConfigs(void) { return 0; }
int doLoadConfig(int index) { return -1; }
void initGameWork(const char *rd_path, const char *wr_path, const char *rd_pre_path) { }
void closeGameWork(void) { }
void reloadFileDataRes(const char *rd_path, const char *filename) { }
void reloadActivityConfigFile(const char *rd_path, const char *filename) { }
void startReconnect(int local_client_id) { }
void sendCSConnect(int local_client_id) { }
void saveNativeSaves(int local_client_id, int count, char **names, char **values) { }
void gameWorkUpdate(int local_client_id, double absolute_sec) { }
int checkResponseProtocol(const char *constext_str) { return 0; }
void adjustTime(int local_client_id) { }
void beginStopGame(int local_client_id, double m_second) { }
void endStopGame(int local_client_id, double m_second) { }
int handleGameMessage(int local_client_id, unsigned char *msg_data, int msg_len) { return 0; }
int loginPlayer(int local_client_id, const char *account, const char *pwd, int online_flag) { return 0; }
int tloginPlayer(int local_client_id, const char *account, const char *login_data, int online_flag) { return 0; }
int getRandName(int sex_type, unsigned char *name_bs) { return 0; }
/* The text commands handed to handleTextInput are kept, one a line, until a host takes them with
 * takeTextInputs (not part of ClientDll: the host's window on what the game sent). */
static char text_inputs[65536];
static size_t text_inputs_len;
int handleTextInput(int local_client_id, const char *pstr)
{
    size_t n = strlen(pstr);
    if (text_inputs_len + n + 2 < sizeof text_inputs)
    {
        memcpy(text_inputs + text_inputs_len, pstr, n);
        text_inputs_len += n;
        text_inputs[text_inputs_len++] = '\n';
        text_inputs[text_inputs_len] = 0;
    }
    return 0;
}
const char *takeTextInputs(void)
{
    static char taken[sizeof text_inputs];
    memcpy(taken, text_inputs, text_inputs_len + 1);
    text_inputs_len = 0;
    text_inputs[0] = 0;
    return taken;
}
int isSkipUnitRound(int local_client_id, int unit_id) { return 0; }
int getProtocolID(const char *protocol_str) { return 0; }
int encode(unsigned char *data, int start_index, int data_len) { return 0; }
int decode(unsigned char *data, int start_index, int data_len) { return 0; }
int canCastSkill(int local_client_id, int unit_id, int skill_raw_id) { return 0; }
void skillAttack(int local_client_id, int unit_id, int skill_id, int target_id, unsigned char slot_id) { }
/* The core's scene table: none is loaded, so it is empty until a host puts a record with
 * putSceneData (not part of ClientDll, as putGlobalVar), kept with copies of its texts; one of the
 * same id replaces it; NULL forgets them all. */
#pragma pack(push, 4)
struct scene_data { int id; char *title; int type; char *name; int node_id_max, round_max; double daily_begin, daily_end; };
#pragma pack(pop)
static struct scene_data scenes[64];
static int scene_count;
void putSceneData(const struct scene_data *scene)
{
    struct scene_data *kept = putRow(scenes, scene_count, scene, id);
    if (kept != 0) keep_texts(TEXTS(&kept->title, &kept->name));
}
void *getSceneData(int scene_sid) { return findRow(scenes, scene_count, id, scene_sid); }
void *getSceneDataFromName(const char *scene_name)
{
    for (int i = 0; i < scene_count; i++) if (scenes[i].name != 0 && strcmp(scenes[i].name, scene_name) == 0) return &scenes[i];
    return 0;
}
int getSceneNode(const char *scene_name, void *node) { return 0; }
int getUnitProp(int local_client_id, int unit_id, const char *prop_name, double *prop_val) { return 0; }
void getUserFieldData(int local_client_id, int field_sid, unsigned char *field_score, unsigned char *daily_count, int *open_flag, int *chest_flag);
void getUserFieldInfo(int local_client_id, int field_sid, unsigned char *field_score, unsigned char *daily_count) { int open, chest; getUserFieldData(local_client_id, field_sid, field_score, daily_count, &open, &chest); }
int getFieldHistoryScore(int local_client_id) { return 0; }
/* The core's field table (each scene's fields by node): none is loaded, so it is empty until a host
 * puts a record with putFightField (not part of ClientDll, as putGlobalVar), kept with copies of its
 * texts; one of the same field id replaces it; NULL forgets them all. A node's field is the one of
 * that node in the scene of that name (the scene table's). */
#pragma pack(push, 4)
struct fight_field { int daily_count_max, field_type, multiple, add_times, field_id, scene_data_id, scene_node_id; char *icon, *name;
    int is_primary; void *teams_hint[3], *armys_hint[6]; int fight_ablity, flag, boss_flag; char *res_path;
    int need_level, start_play_point, end_play_point, daily_count_id; char *desc; int army_formation_id; };
#pragma pack(pop)
static struct fight_field fields[64];
static int field_count;
void putFightField(const struct fight_field *field)
{
    struct fight_field *kept = putRow(fields, field_count, field, field_id);
    if (kept != 0) keep_texts(TEXTS(&kept->icon, &kept->name, &kept->res_path, &kept->desc));
}
void *getSNodeField(const char *scene_name, int node_id)
{
    struct scene_data *scene = getSceneDataFromName(scene_name);
    for (int i = 0; scene != 0 && i < field_count; i++) if (fields[i].scene_data_id == scene->id && fields[i].scene_node_id == node_id) return &fields[i];
    return 0;
}
void *getSFightField(int field_sid) { return findRow(fields, field_count, field_id, field_sid); }
/* The barbarian invasion's battles (by their field id: the opponent's name and combat power, its scene
 * and node), as the field table holds a field: none is loaded until a host puts one with putSouthField
 * (not part of ClientDll), kept with copies of its texts; NULL forgets them all. */
static struct fight_field south_fields[64];
static int south_field_count;
void putSouthField(const struct fight_field *field)
{
    struct fight_field *kept = putRow(south_fields, south_field_count, field, field_id);
    if (kept != 0) keep_texts(TEXTS(&kept->icon, &kept->name, &kept->res_path, &kept->desc));
}
void *getSouthField(int field_sid) { return findRow(south_fields, south_field_count, field_id, field_sid); }
void *getSOfficialRankData(int card_sid, unsigned char official_rank) { return 0; }
/* The core's rank-up table (by the card and the rank it rises from: the level it needs and its coins):
 * none is loaded until a host puts a row with putOfficialRankUp (not part of ClientDll); NULL forgets them all. */
struct official_rank_up { int leader_level_limit, cost_coin; };
static struct rank_up { long long key; struct official_rank_up data; } rank_ups[32];
static int rank_up_count;
void putOfficialRankUp(int card, unsigned char rank, const struct official_rank_up *data)
{
    struct rank_up row = { KEY2(card, rank) };
    if (data != 0) row.data = *data;
    putRow(rank_ups, rank_up_count, data != 0 ? &row : 0, key);
}
void *getSOfficialRankUp(int card_sid, unsigned char official_rank)
{
    struct rank_up *kept = findRow(rank_ups, rank_up_count, key, KEY2(card_sid, official_rank));
    return kept != 0 ? &kept->data : 0;
}
void *getSOfficialRankProp(int card_sid, unsigned char official_rank) { return 0; }
/* The core's player-level table (each level's play-point cap, experience to the next level, hero
 * level cap and seed cap): none is loaded, so it is empty until a host puts a row with
 * putPlayerExpData (not part of ClientDll, as putGlobalVar); one of the same level replaces it;
 * NULL forgets them all. */
struct player_exp_data { int play_point_max; float next_exp; int card_level_max, seed_max_num; };
static struct player_exp_data player_exps[128];
static int player_exp_levels[128], player_exp_count;
void putPlayerExpData(int level, const struct player_exp_data *data)
{
    int i = 0;
    if (data == 0) { player_exp_count = 0; return; }
    while (i < player_exp_count && player_exp_levels[i] != level) i++;
    if (i == sizeof player_exps / sizeof player_exps[0]) return;
    if (i == player_exp_count) player_exp_count++;
    player_exp_levels[i] = level;
    player_exps[i] = *data;
}
void *getSPlayerExpData(int level)
{
    for (int i = 0; i < player_exp_count; i++) if (player_exp_levels[i] == level) return &player_exps[i];
    return 0;
}
/* The core's hero-level table (each level's experience to the next): none is loaded until a host puts a
 * row with putCardExpData (not part of ClientDll); NULL forgets them all. */
static struct card_exp { int level; float next_exp; } card_exps[128];
static int card_exp_count;
void putCardExpData(int level, const float *next_exp)
{
    struct card_exp row = { level, next_exp != 0 ? *next_exp : 0 };
    putRow(card_exps, card_exp_count, next_exp != 0 ? &row : 0, level);
}
void *getSCardExpData(int level)
{
    struct card_exp *kept = findRow(card_exps, card_exp_count, level, level);
    return kept != 0 ? &kept->next_exp : 0;
}
int getCardCanLevelUpMaxNum(int local_client_id, int card_sid) { return 0; }
void *getDefaultSkill(int local_client_id, int unit_id) { return 0; }
/* The core's skill table (each skill's row by its id, a level of its raw skill): none is loaded until a
 * host puts a row with putSkillData (not part of ClientDll), its texts copied; NULL forgets them all. A
 * skill at level 255 is its own row, at another level its raw skill's row of that level. */
#pragma pack(push, 4)
struct skill_data { int skill_raw_id; char *skill_res, *skill_name; int attack_go_usec, aggression; char *skill_icon, *skill_desc;
    int cooldown_round, skill_id, target_type, cost_angry; char *skill_icon1; int is_active, skill_show_level; char *skill_short_desc; int is_beat_back; };
#pragma pack(pop)
static struct skill_data skills[64];
static int skill_count;
void putSkillData(const struct skill_data *skill)
{
    struct skill_data *kept = putRow(skills, skill_count, skill, skill_id);
    if (kept != 0) keep_texts(TEXTS(&kept->skill_res, &kept->skill_name, &kept->skill_icon, &kept->skill_desc, &kept->skill_icon1, &kept->skill_short_desc));
}
void *getSSkillData(int skill_id, unsigned char level)
{
    struct skill_data *skill = findRow(skills, skill_count, skill_id, skill_id);
    for (int i = 0; skill != 0 && level != 255 && i < skill_count; i++)
        if (skills[i].skill_raw_id == skill->skill_raw_id && skills[i].skill_show_level == level) return &skills[i];
    return level == 255 ? skill : 0;
}
int getSSkillMoudleId(int skill_id) { return 0; }
void *getSSkillDataByRawId(int skill_raw_id, unsigned char level) { return 0; }
void setAddTimesActivityOpenflag(int local_client_id, int open_flag) { }
void setAddTimesSubActFlag(int local_client_id, struct fieldInfo m_filed_info) { }
unsigned char isMaxLevelSkill(int local_client_id, int card_sid, int skill_slot) { return 0; }
/* The entry state of a stage (by its scene and node: 0 open, 3 conquered, 5 not reached, as FieldStatus
 * names them), which the core works out from the player's record: 0 until a host puts one with
 * putNodeFieldState (not part of ClientDll); a scene of 0 forgets them all. */
static struct node_field { long long key; int state; } node_fields[64];
static int node_field_count;
void putNodeFieldState(int scene, int node, int state)
{
    struct node_field row = { KEY2(scene, node), state };
    putRow(node_fields, node_field_count, scene != 0 ? &row : 0, key);
}
int checkNodeField(int local_client_id, int scene_id, int node_id)
{
    struct node_field *kept = findRow(node_fields, node_field_count, key, KEY2(scene_id, node_id));
    return kept != 0 ? kept->state : 0;
}
/* The core's equipment slots of a hero (the state of the slot and the item it wants): none is
 * loaded, so each reads 0 until a host puts one with putEquipItem (not part of ClientDll); a card
 * of 0 forgets them all. */
static struct { int card, state; unsigned char slot; unsigned short item; } equip_items[64];
static int equip_item_count;
void putEquipItem(int card, unsigned char slot, int state, unsigned short item)
{
    int i = 0;
    if (card == 0) { equip_item_count = 0; return; }
    while (i < equip_item_count && (equip_items[i].card != card || equip_items[i].slot != slot)) i++;
    if (i == sizeof equip_items / sizeof equip_items[0]) return;
    if (i == equip_item_count) equip_item_count++;
    equip_items[i].card = card; equip_items[i].slot = slot; equip_items[i].state = state; equip_items[i].item = item;
}
int checkEquipItem(int local_client_id, int card_sid, unsigned char equip_slot, unsigned short *item_sid)
{
    for (int i = 0; i < equip_item_count; i++)
        if (equip_items[i].card == card_sid && equip_items[i].slot == equip_slot) { *item_sid = equip_items[i].item; return equip_items[i].state; }
    return 0;
}
int getEquipItemMaxNum(int local_client_id, int card_sid, unsigned char equip_slot) { return 0; }
int getUseExpItemMaxNum(int local_client_id, int card_sid, int item_sid) { return 0; }
/* The core's star table (fragments and coins to the next star, from star 0: a hero's recruitment): no
 * row is loaded until a host puts one with putCardStarData (not part of ClientDll); a star of 255
 * forgets them all. */
static struct { int next_fragment_num, next_coin; } card_stars[32];
static unsigned char card_star_set[32];
void putCardStarData(unsigned char star, int next_fragment_num, int next_coin)
{
    if (star == 255) { memset(card_star_set, 0, sizeof card_star_set); return; }
    if (star >= sizeof card_star_set) return;
    card_stars[star].next_fragment_num = next_fragment_num; card_stars[star].next_coin = next_coin; card_star_set[star] = 1;
}
void *getSCardStarData(unsigned char star_level) { return star_level < sizeof card_star_set && card_star_set[star_level] ? &card_stars[star_level] : 0; }
int getCardStarStatus(int card_sid, unsigned char cur_star_level, int *next_star_fragment, int *next_star_coin) { return 0; }
int getCurStarImageNum(int local_client_id) { return 0; }
void *getStarImageData(int local_client_id, int image_index) { return 0; }
/* The core's star images (by their guid: what each next star of the player's asks): none is loaded
 * until a host puts one with putStarImageData; NULL forgets them all. */
#pragma pack(push, 4)
struct star_image_data { int need_battle_star, need_coin; unsigned char need_official_rank; char *image_name; void *prop_names[10]; double prop_values[10]; };
#pragma pack(pop)
static struct star_image { int guid; struct star_image_data data; } star_images[32];
static int star_image_count;
void putStarImageData(int guid, const struct star_image_data *data)
{
    struct star_image row = { guid };
    if (data != 0) row.data = *data;
    struct star_image *kept = putRow(star_images, star_image_count, data != 0 ? &row : 0, guid);
    if (kept != 0) keep_texts(TEXTS(&kept->data.image_name));
}
void *getStarImageDataByGuid(int image_guid)
{
    struct star_image *kept = findRow(star_images, star_image_count, guid, image_guid);
    return kept != 0 ? &kept->data : 0;
}
void getStarImageCurProgress(int local_client_id, int *curNum, int *totalNum) { }
int getCardPropsGrowth(int local_client_id, int card_sid, double *hp, double *attack_phy, double *attack_mag, double *defence_phy, double *defence_mag) { return 0; }
int getCardPropsStarGrowth(int local_client_id, int card_sid, int star, float *command, float *strengh, float *intellect) { return 0; }
int getCardPropsStarNum(int local_client_id, int card_sid, int star, double *command, double *strengh, double *intellect) { return 0; }
int getStarImageAddProps(int local_client_id, int *prop_types, double *prop_values) { return 0; }
/* The player's record of each field (by its id: its stars, its count today, its open state and its chest
 * flag), read by getUserFieldData and getUserFieldInfo: 0 until a host puts one with putUserFieldData
 * (not part of ClientDll); a field of 0 forgets them all. */
static struct user_field { int field; unsigned char score, daily_count; int open_flag, chest_flag; } user_fields[64];
static int user_field_count;
void putUserFieldData(int field, unsigned char score, unsigned char daily_count, int open_flag, int chest_flag)
{
    struct user_field row = { field, score, daily_count, open_flag, chest_flag };
    putRow(user_fields, user_field_count, field != 0 ? &row : 0, field);
}
void getUserFieldData(int local_client_id, int field_sid, unsigned char *field_score, unsigned char *daily_count, int *open_flag, int *chest_flag)
{
    struct user_field *kept = findRow(user_fields, user_field_count, field, field_sid);
    if (kept != 0) { *field_score = kept->score; *daily_count = kept->daily_count; *open_flag = kept->open_flag; *chest_flag = kept->chest_flag; }
}
int getChallegeReward(int local_client_id, int self_sort, int target_sort, int *win_grade, int *fail_grade) { return 0; }
/* The core's item table (by the item's sid): none is loaded until a host puts an item with
 * putItemData, its lists (materials, effects, drop paths) as the host gives them; NULL forgets them all. */
#pragma pack(push, 4)
struct item_data { char *item_name, *item_desc, *show_box_tips_desc, *item_other_desc, *drop_desc, *item_icon, *item_icon_left, *item_atlas;
    void *materials[10]; unsigned short synth_equip[10]; void *equip_effect[10], *drop_path[10]; unsigned char drop_sys[10], item_effect;
    int item_effect_param2; unsigned short item_sid; unsigned char show_type; int item_effect_param1, cost_coin; unsigned char need_level;
    int gift_sel_num; unsigned char item_type, cost_type; int cost_value; unsigned char quality_level; int sell_coin;
    unsigned short fragment_id; int rune_star_exp, sell_type; unsigned char item_effect2; };
#pragma pack(pop)
static struct item_data items[64];
static int item_count;
void putItemData(const struct item_data *item)
{
    struct item_data *kept = putRow(items, item_count, item, item_sid);
    if (kept != 0) keep_texts(TEXTS(&kept->item_name, &kept->item_desc, &kept->show_box_tips_desc, &kept->item_other_desc,
        &kept->drop_desc, &kept->item_icon, &kept->item_icon_left, &kept->item_atlas));
}
void *getSItemData(unsigned short item_sid) { return findRow(items, item_count, item_sid, item_sid); }
int getSArmyFormation(int local_client_id, unsigned char army_formation_id, int *slots, int *sids) { return 0; }
int getKindomRelation(int local_client_id, int unit_id, int target_id) { return 0; }
int getSkillTargets(int local_client_id, int unit_id, int skill_id, int *count, void **targets) { return 0; }
/* The core's unit properties, by their index: those the game's own list numbers (CardInfoSystem.cs:41-58,
 * its notes; speed_, which they leave unnumbered, is not among them), which the game's screens name a
 * property by (GameClient.getPropName, getPropIndex). */
static const char *const prop_names[] = { "command_", "strengh_", "intellect_", "hp_max_", "attack_[1]", "attack_[2]",
    "defence_[1]", "defence_[2]", "critical_", "anti_critical_", "hit_", "dodge_", "anti_defence_[1]", "anti_defence_[2]",
    "state_hit_", "state_dodge_", "vampire_", [19] = "heal_effect_" };
int getPropDictionary(int *prop_indexes, void **props)
{
    int n = 0;
    for (int i = 0; i < (int)(sizeof prop_names / sizeof prop_names[0]); i++)
        if (prop_names[i] != 0) { prop_indexes[n] = i; props[n++] = (void *)prop_names[i]; }
    return n;
}
int getUnitZhanLi(int local_client_id, int card_sid) { return 0; }
int getAIZhanLi(int card_sid) { return 0; }
int getUnitRankZhanLi(int local_client_id, int card_sid, int rank) { return 0; }
int getSkillDescParams(int local_client_id, int card_sid, int skill_id, int *skill_animation, double *show_skill_params) { return 0; }
int getSkillDescParams2(int card_sid, int lev, int skill_id, int *skill_animation, double *show_skill_params) { return 0; }
int getSkillAddOnAppearace(int local_client_id, int card_sid, int skill_id) { return 0; }
int getWarSoulAddOnAppearace(int local_client_id) { return 0; }
int getCardSkills(int card_sid, int *skills) { return 0; }
int getFieldUnitProps(int local_client_id, int unit_id, double *base_props, double *diff_props, double *per_props, double *cur_props) { return 0; }
int getUnitProps(int local_client_id, int card_sid, double *base_props, double *cur_props) { return 0; }
int getUnitInitProps(int local_client_id, int card_sid, int *nZhanli, double *base_props) { return 0; }
int getUnitRankProp(int local_client_id, int card_sid, int rnak, const char *prop_name) { return 0; }
int getFightPointRoundMax(int local_client_id) { return 0; }
int getCardSpeed(int card_sid) { return 0; }
/* The core's skill-level costs (by the skill's slot and level: coins and souls to the next): none is
 * loaded until a host puts a row with putSkillLevelData (not part of ClientDll); NULL forgets them all. */
#pragma pack(push, 4)
struct skill_level_data { long long cost_coin; int cost_soul; };
static struct skill_level { long long key; struct skill_level_data data; } skill_levels[32];
#pragma pack(pop)
static int skill_level_count;
void putSkillLevelData(int slot, unsigned char level, const struct skill_level_data *data)
{
    struct skill_level row = { KEY2(slot, level) };
    if (data != 0) row.data = *data;
    putRow(skill_levels, skill_level_count, data != 0 ? &row : 0, key);
}
void *getSSkillLevelData(int suit_id, unsigned char level)
{
    struct skill_level *kept = findRow(skill_levels, skill_level_count, key, KEY2(suit_id, level));
    return kept != 0 ? &kept->data : 0;
}
void getUserTeamSkills(int local_client_id, void **pteamskills) { }
void getTeamSkills(int local_client_id, unsigned char army_formation_id, void **pteamskills) { }
/* The units of the core's fields (by the field's id: 32 places a side, the player's and the other, 0
 * an empty place): none until a host puts a field's with putFieldUnits (not part of ClientDll); a
 * field of 0 forgets them all. */
static struct field_units { int field, own[32], other[32]; } field_units[16];
static int field_units_count;
void putFieldUnits(int field, const int *own, const int *other)
{
    struct field_units row = { field };
    if (field != 0) { memcpy(row.own, own, sizeof row.own); memcpy(row.other, other, sizeof row.other); }
    putRow(field_units, field_units_count, field != 0 ? &row : 0, field);
}
int getFieldUnits(int local_client_id, int field_sid, int *src_units, int *tar_units)
{
    struct field_units *kept = findRow(field_units, field_units_count, field, field_sid);
    if (kept == 0) return 0;
    memcpy(src_units, kept->own, sizeof kept->own);
    memcpy(tar_units, kept->other, sizeof kept->other);
    return 1;
}
int getPvpFieldUnits(int local_client_id, int field_sid, int *src_units, int *tar_units) { return 0; }
int getFieldSkills(int local_client_id, int field_sid, int *skills) { return 0; }
int getFieldUnitKingdom(int field_sid, int card_sid) { return 0; }
int getFieldBossId(int field_sid, int *boss_id, int *stage_num) { return 0; }
int getFieldBossSkills(int field_sid, int stage, int *skills) { return 0; }
void *getActivityFieldAward(int field_sid) { return 0; }
int getFightFieldDropItems(int local_client_id, int field_sid, int *size, int *types, int *ids) { return 0; }
/* The player's equipped title (its name and texts), which the core learns from the server: none until a
 * host puts one with putEuipSmartName (not part of ClientDll, as putGlobalVar), kept with copies of its
 * texts; NULL forgets it. */
#pragma pack(push, 4)
struct smart_name_data { char *smart_name; int name_id; char *name_desc, *name_get_desc; };
#pragma pack(pop)
static struct smart_name_data euip_smart_name;
static int euip_smart_name_set;
void putEuipSmartName(const struct smart_name_data *data)
{
    euip_smart_name_set = data != 0;
    if (data == 0) return;
    euip_smart_name = *data;
    keep_texts(TEXTS(&euip_smart_name.smart_name, &euip_smart_name.name_desc, &euip_smart_name.name_get_desc));
}
void *getEuipSmartName(int local_client_id) { return euip_smart_name_set ? &euip_smart_name : 0; }
unsigned char getSmartNameActiveType(int local_client_id, int name_id) { return 0; }
/* The player's titles, which the core learns from the server: none until a host puts one with
 * putSmartName (its texts copied); NULL forgets them all. */
static struct smart_name_data smart_names[50];
static int smart_name_count;
void putSmartName(const struct smart_name_data *title)
{
    struct smart_name_data *kept = putRow(smart_names, smart_name_count, title, name_id);
    if (kept != 0) keep_texts(TEXTS(&kept->smart_name, &kept->name_desc, &kept->name_get_desc));
}
int getSmartNameList(int local_client_id, void **name_list) { return list_rows(smart_names, smart_name_count, sizeof smart_names[0], name_list); }
void *getSmartNameData(int name_id) { return findRow(smart_names, smart_name_count, name_id, name_id); }
void *getSQuestData(int quest_sid) { return 0; }
/* The core's shop goods (by guid), each with its price in its shop (by the shop's type and the
 * item): none is loaded until a host puts one with putShopItemData; NULL forgets them all. */
struct shop_item { int item_id, item_num, item_type, guid, buy_max_time, mark; };
static struct shop_goods { struct shop_item item; int shop_type, cost_type, price; } shop_goods[32];
static int shop_goods_count;
void putShopItemData(unsigned char shop_type, const struct shop_item *item, int cost_type, int price)
{
    struct shop_goods row = { { 0 }, shop_type, cost_type, price };
    if (item != 0) row.item = *item;
    putRow(shop_goods, shop_goods_count, item != 0 ? &row : 0, item.guid);
}
void *getShopItemData(int guid) { return findRow(shop_goods, shop_goods_count, item.guid, guid); }
void getShopItemPrice(unsigned char shop_type, int item_id, int *cost_type, int *price)
{
    for (int i = 0; i < shop_goods_count; i++)
        if (shop_goods[i].shop_type == shop_type && shop_goods[i].item.item_id == item_id) { *cost_type = shop_goods[i].cost_type; *price = shop_goods[i].price; }
}
/* A shop's refresh (by shop type): its cost and currency, and the item that may pay for it instead
 * (how many, its id, its kind): 0 and none until a host puts them with putShopRefreshCost or
 * putShopRefreshSubstitudeItem; a negative shop type, or a NULL item, forgets them all. */
static struct shop_refresh { int shop_type, cost_type, cost; } shop_refreshes[16];
struct shop_substitute_item { int num, id, type; };
static struct shop_substitute { int shop_type; struct shop_substitute_item item; } shop_substitutes[16];
static int shop_refresh_count, shop_substitute_count;
void putShopRefreshCost(int shop_type, int cost_type, int cost)
{
    struct shop_refresh row = { shop_type, cost_type, cost };
    putRow(shop_refreshes, shop_refresh_count, shop_type >= 0 ? &row : 0, shop_type);
}
void putShopRefreshSubstitudeItem(int shop_type, const struct shop_substitute_item *item)
{
    struct shop_substitute row = { shop_type };
    if (item != 0) row.item = *item;
    putRow(shop_substitutes, shop_substitute_count, item != 0 ? &row : 0, shop_type);
}
int getShopRefreshCost(int local_client_id, int shop_type)
{
    struct shop_refresh *kept = findRow(shop_refreshes, shop_refresh_count, shop_type, shop_type);
    return kept != 0 ? kept->cost : 0;
}
int getShopRefreshCostType(int shop_type)
{
    struct shop_refresh *kept = findRow(shop_refreshes, shop_refresh_count, shop_type, shop_type);
    return kept != 0 ? kept->cost_type : 0;
}
void *getShopRefreshSubstitudeItem(int local_client_id, int shop_type)
{
    struct shop_substitute *kept = findRow(shop_substitutes, shop_substitute_count, shop_type, shop_type);
    return kept != 0 ? &kept->item : 0;
}
int getQuestReward(int local_client_id, int quest_sid, void **rewards) { return 0; }
void *getQuestDesc(int local_client_id, int quest_sid) { return 0; }
int getRuneSuitIds(int *suit_ids) { return 0; }
void *getRuneSuitData(int suit_id) { return 0; }
void *getRuneStarData(int star) { return 0; }
/* The core's rune strengthening table (each level's growth, the player level it needs and its cost):
 * none is loaded until a host puts a row with putRuneStrengthenData (not part of ClientDll); the
 * highest level put is the most; NULL forgets them all. */
struct rune_strengthen_data { float improve_factor; int need_level, cost_num; };
static struct rune_strengthen { int level; struct rune_strengthen_data data; } rune_strengthens[32];
static int rune_strengthen_count;
void putRuneStrengthenData(int level, const struct rune_strengthen_data *data)
{
    struct rune_strengthen row = { level };
    if (data != 0) row.data = *data;
    putRow(rune_strengthens, rune_strengthen_count, data != 0 ? &row : 0, level);
}
void *getRuneStrengthenData(int level)
{
    struct rune_strengthen *kept = findRow(rune_strengthens, rune_strengthen_count, level, level);
    return kept != 0 ? &kept->data : 0;
}
int getRuneStrengthenMaxLevel(void)
{
    int most = 0;
    for (int i = 0; i < rune_strengthen_count; i++) if (rune_strengthens[i].level > most) most = rune_strengthens[i].level;
    return most;
}
float getRuneStrengthenMainGrowth(int local_client_id, int rune_id, int prop_index) { return 0; }
/* The range of a rune's property (by the rune's colour and the property: its least and most value),
 * which the core's rune tables hold: none until a host puts one with putRunePropRange (not part of
 * ClientDll), and 0 is "found"; a negative colour forgets them all. */
static struct rune_prop_range { long long key; float min, max; } rune_prop_ranges[64];
static int rune_prop_range_count;
void putRunePropRange(int color, int prop, float min, float max)
{
    struct rune_prop_range row = { KEY2(color, prop), min, max };
    putRow(rune_prop_ranges, rune_prop_range_count, color >= 0 ? &row : 0, key);
}
int getRunePropRange(int color, int prop_index, float *min, float *max)
{
    struct rune_prop_range *kept = findRow(rune_prop_ranges, rune_prop_range_count, key, KEY2(color, prop_index));
    if (kept == 0) return -1;
    *min = kept->min; *max = kept->max;
    return 0;
}
float getRuneStarPropValue(int star, int type, int prop_index, int op_type) { return 0; }
/* The cost of a rune's recast (by the rune's colour: the item and how many), which the core's rune
 * tables hold: none until a host puts one with putRuneRecastCostItem (not part of ClientDll), and 0 is
 * "found"; a negative colour forgets them all. */
static struct rune_recast_cost { int color, item, num; } rune_recast_costs[16];
static int rune_recast_cost_count;
void putRuneRecastCostItem(int color, int item, int num)
{
    struct rune_recast_cost row = { color, item, num };
    putRow(rune_recast_costs, rune_recast_cost_count, color >= 0 ? &row : 0, color);
}
int getRuneRecastCostItem(int color, int *item_id, int *item_num)
{
    struct rune_recast_cost *kept = findRow(rune_recast_costs, rune_recast_cost_count, color, color);
    if (kept == 0) return -1;
    *item_id = kept->item; *item_num = kept->num;
    return 0;
}
/* The recruitment's costs of one draw and of ten, by the draw's kind (ELotteryCardType: 1 coins, 2
 * ingots, 3 the activity's), which the core's tables hold: 0 until a host puts them with
 * putLotteryCardCostNum (not part of ClientDll); kind 0 (none) forgets them all. */
static struct lottery_cost { int kind, one, ten; } lottery_costs[3];
static int lottery_cost_count;
void putLotteryCardCostNum(int kind, int one, int ten)
{
    struct lottery_cost row = { kind, one, ten };
    putRow(lottery_costs, lottery_cost_count, kind > 0 ? &row : 0, kind);
}
void getLotteryCardCostNum(int *coin_num1, int *coin_num10, int *money_num1, int *money_num10, int *activity_num1, int *activity_num10)
{
    int *costs[] = { coin_num1, coin_num10, money_num1, money_num10, activity_num1, activity_num10 };
    for (int k = 0; k < 3; k++)
    {
        struct lottery_cost *kept = findRow(lottery_costs, lottery_cost_count, kind, k + 1);
        *costs[2 * k] = kept != 0 ? kept->one : 0;
        *costs[2 * k + 1] = kept != 0 ? kept->ten : 0;
    }
}
/* The recruitment's free draws, by the draw's kind (as above): the free draws left today (the coins')
 * and the seconds until the next is free, which the core learns from the server: 0 (free now) until a
 * host puts them with putLotteryCardFree (not part of ClientDll); kind 0 (none) forgets them all. */
static struct lottery_free { int kind, num, cd; } lottery_frees[3];
static int lottery_free_count;
void putLotteryCardFree(int kind, int num, int cd)
{
    struct lottery_free row = { kind, num, cd };
    putRow(lottery_frees, lottery_free_count, kind > 0 ? &row : 0, kind);
}
static int lottery_free_of(int kind, int cd)
{
    struct lottery_free *kept = findRow(lottery_frees, lottery_free_count, kind, kind);
    return kept == 0 ? 0 : cd ? kept->cd : kept->num;
}
int getLotteryCoinCardFreeNum(int local_client_id) { return lottery_free_of(1, 0); }
int getLotteryCoinCardFreeCd(int local_client_id) { return lottery_free_of(1, 1); }
int getLotteryMoneyCardFreeCd(int local_client_id) { return lottery_free_of(2, 1); }
int getLotteryActivityCardFreeCd(int local_client_id) { return 0; }
int getMineLastTime(long long p_id) { return 0; }
int getMinerLottoryCost(int id) { return 0; }
int getMinePastTime(long long p_id) { return 0; }
int getMineCurState(long long p_id) { return 0; }
void getMineCurAward(long long p_id, int *is_coin, int *id, int *num) { }
int getMineAwardSpeed(long long p_id) { return 0; }
int getMineRobResNum(int local_client_id, long long p_id) { return 0; }
int getMineFoodNum(int local_client_id) { return 0; }
int getMineFoodRemainTotalSec(int local_client_id) { return 0; }
int getMineFoodRemainSec(int local_client_id) { return 0; }
int tickIncreaseMineFood(int local_client_id, double delta) { return 0; }
/* The core's mining rewards (by mineral type: the reward a mine of it yields): none is loaded until a
 * host puts one with putMiningReward (not part of ClientDll); NULL forgets them all. */
static struct mining_reward { int type; struct player_reward reward; } mining_rewards[8];
static int mining_reward_count;
void putMiningReward(int type, const struct player_reward *reward)
{
    struct mining_reward row = { type };
    if (reward != 0) row.reward = *reward;
    putRow(mining_rewards, mining_reward_count, reward != 0 ? &row : 0, type);
}
void *getMiningReward(int mineral_type)
{
    struct mining_reward *kept = findRow(mining_rewards, mining_reward_count, type, mineral_type);
    return kept != 0 ? &kept->reward : 0;
}
void *getMiner(long long p_id) { return 0; }
int getShopTimeCd(int local_client_id, unsigned char shop_type) { return 0; }
/* The core's global values (its configs' GV_ names): none is loaded, so each reads 0 until a host
 * puts one with putGlobalVar (not part of ClientDll, as takeTextInputs); a NULL name forgets them all. */
static struct { char name[64]; double value; } global_vars[64];
static int global_var_count;
void putGlobalVar(const char *name, double value)
{
    int i = 0;
    if (name == 0) { global_var_count = 0; return; }
    while (i < global_var_count && strcmp(global_vars[i].name, name) != 0) i++;
    if (i == sizeof global_vars / sizeof global_vars[0]) return;
    if (i == global_var_count) strncpy(global_vars[global_var_count++].name, name, sizeof global_vars[0].name - 1);
    global_vars[i].value = value;
}
double getGlobalVar(const char *key_str)
{
    for (int i = 0; i < global_var_count; i++) if (strcmp(global_vars[i].name, key_str) == 0) return global_vars[i].value;
    return 0;
}
int getGlobalRewards(const char *key_str, void **rewards) { return 0; }
int getVersionBuildID(void) { return 0; }
void *getVersionBuildStr(void) { return 0; }
/* The core's sign-in table (a day's reward of the month): no row is loaded until a host puts one with
 * putSignInData (not part of ClientDll, as putGlobalVar); a NULL record forgets them all. */
#pragma pack(push, 4)
struct sign_in_data { int vip_level, vip_times, card_sid, item_id; float item_num, money_num, coin, gold_key, silver_key; };
#pragma pack(pop)
static struct sign_in_data sign_ins[32];
static unsigned char sign_in_set[32];
void putSignInData(int num, const struct sign_in_data *data)
{
    if (data == 0) { memset(sign_in_set, 0, sizeof sign_in_set); return; }
    if (num < 0 || num >= (int)sizeof sign_in_set) return;
    sign_ins[num] = *data; sign_in_set[num] = 1;
}
void *getSignInData(int local_client_id, int num) { return num >= 0 && num < (int)sizeof sign_in_set && sign_in_set[num] ? &sign_ins[num] : 0; }
/* The core's activity table (a scene's activity: its kind, all-day flag, texts and icons): none is
 * loaded, so it is empty until a host puts a record with putActivtyData (not part of ClientDll, as
 * putGlobalVar), kept with copies of its texts; one of the same scene replaces it; NULL forgets them all. */
#pragma pack(push, 4)
struct activity_data { int scene_data_id, act_type, open_flag; char *time_desc, *advice_desc; int show_icon[20], reward_hint[10]; };
#pragma pack(pop)
static struct activity_data activities[64];
static int activity_count;
void putActivtyData(const struct activity_data *data)
{
    struct activity_data *kept = putRow(activities, activity_count, data, scene_data_id);
    if (kept != 0) keep_texts(TEXTS(&kept->time_desc, &kept->advice_desc));
}
void *getSActiviryData(int scene_data_id) { return findRow(activities, activity_count, scene_data_id, scene_data_id); }
int getCurVipNeedMoney(int local_client_id) { return 0; }
void *getRechargeData(int guid) { return 0; }
int getRechargeItems(int *items) { return 0; }
int getRechargeItemHadBuy(int local_client_id, int guid) { return 0; }
int getChallegeAwardRuleDataBeginGuid(void) { return 0; }
int getChallegeAwardRuleDataNum(void) { return 0; }
void *getChallegeAwardRuleDataByGuid(int guid) { return 0; }
int getMyChallegeAwardRuleDataGuid(int local_client_id) { return 0; }
void *getChallegeMaxSortRewardByGuid(int guid) { return 0; }
int getChallegeMaxSortRewardNum(void) { return 0; }
int getChallegeMaxSortRewardGuidByIndex(int index) { return 0; }
/* The arena's rank rewards (by guid: the rank to reach, its frame's art, its rewards) and its daily
 * rewards (by guid: the reputation to reach, its rewards), each reward as the host points at it: none is
 * loaded until a host puts one with putChallegeMaxSortReward or putChallegeEverydayReward (texts
 * copied); the getters list them in the order put; NULL forgets them all. */
#pragma pack(push, 4)
struct challege_max_sort_reward { int rank, guid; char *color_atlas; void *all_awards[10]; };
struct challege_everyday_reward { int guid, reputation; void *all_awards[10]; };
#pragma pack(pop)
static struct challege_max_sort_reward challege_max_sort_rewards[16];
static struct challege_everyday_reward challege_everyday_rewards[16];
static int challege_max_sort_reward_count, challege_everyday_reward_count;
void putChallegeMaxSortReward(const struct challege_max_sort_reward *reward)
{
    struct challege_max_sort_reward *kept = putRow(challege_max_sort_rewards, challege_max_sort_reward_count, reward, guid);
    if (kept != 0) keep_texts(TEXTS(&kept->color_atlas));
}
int getChallegeMaxSortRewardAll(void **rewards) { return list_rows(challege_max_sort_rewards, challege_max_sort_reward_count, sizeof challege_max_sort_rewards[0], rewards); }
void putChallegeEverydayReward(const struct challege_everyday_reward *reward) { putRow(challege_everyday_rewards, challege_everyday_reward_count, reward, guid); }
int getChallegeEverydayRewardAll(void **rewards) { return list_rows(challege_everyday_rewards, challege_everyday_reward_count, sizeof challege_everyday_rewards[0], rewards); }
int getChallegeAchievedAwardNum(int local_client_id) { return 0; }
int getChallegeAchievedGuidByIndex(int local_client_id, int index, int *guid, int *flag) { return 0; }
/* The player's state of a scene's chest (by the scene's id: 1 taken), which the core learns from the
 * server: 0 until a host puts one with putSceneChestState (not part of ClientDll); a scene of 0 forgets them all. */
static struct scene_chest { int scene; unsigned char state; } scene_chests[64];
static int scene_chest_count;
void putSceneChestState(int scene, unsigned char state)
{
    struct scene_chest row = { scene, state };
    putRow(scene_chests, scene_chest_count, scene != 0 ? &row : 0, scene);
}
unsigned char getSceneChestState(int local_client_id, int scene_data_id)
{
    struct scene_chest *kept = findRow(scene_chests, scene_chest_count, scene, scene_data_id);
    return kept != 0 ? kept->state : 0;
}
unsigned char getDailyResetTimes(int local_client_id, int field_id) { return 0; }
/* The purchases of a kind (as getPlayerBuyCurrencyCost's type) the player has made today: 0 until a
 * host puts them with putPlayerBuyCurrencyTime; a negative kind forgets them all. */
static struct bought_currency { int type, times; } bought_currencies[16];
static int bought_currency_count;
void putPlayerBuyCurrencyTime(int type, int times)
{
    struct bought_currency row = { type, times };
    putRow(bought_currencies, bought_currency_count, type >= 0 ? &row : 0, type);
}
int getPlayerBuyCurrencyTime(int local_client_id, int buy_currency_type)
{
    struct bought_currency *kept = findRow(bought_currencies, bought_currency_count, type, buy_currency_type);
    return kept != 0 ? kept->times : 0;
}
/* The price of a purchase (by its kind, as getPlayerBuyCurrencyCost's type, and the purchase's number,
 * its is_serial: a donation's number of the day, 0 for others): 0 until a host puts one with
 * putPlayerBuyCurrencyCost (not part of ClientDll); a negative kind forgets them all. */
static struct buy_currency_cost { long long key; int cost; } buy_currency_costs[32];
static int buy_currency_cost_count;
void putPlayerBuyCurrencyCost(int type, int times, int cost)
{
    struct buy_currency_cost row = { KEY2(type, times), cost };
    putRow(buy_currency_costs, buy_currency_cost_count, type >= 0 ? &row : 0, key);
}
int getPlayerBuyCurrencyCost(int local_client_id, int buy_currency_type, int is_serial, int field_id, unsigned char *type)
{
    struct buy_currency_cost *kept = findRow(buy_currency_costs, buy_currency_cost_count, key, KEY2(buy_currency_type, is_serial));
    return kept != 0 ? kept->cost : 0;
}
int getPlayerBuyCurrencyCostWithDiscount(int local_client_id, int buy_currency_type, int is_serial, int field_id, unsigned char *type, int discount_time, float discount_rate) { return 0; }
int getBuyCoinSerialTime(int local_client_id) { return 0; }
/* How many purchases of a kind (by its VIP function type) the player may make a day: none until a host
 * puts it with putAllBuyCurrencyTime; a negative type forgets them all. */
static struct buy_currency_time { int type, times; } buy_currency_times[16];
static int buy_currency_time_count;
void putAllBuyCurrencyTime(int type, int times)
{
    struct buy_currency_time row = { type, times };
    putRow(buy_currency_times, buy_currency_time_count, type >= 0 ? &row : 0, type);
}
int getAllBuyCurrencyTime(int local_client_id, int vip_func_type)
{
    struct buy_currency_time *kept = findRow(buy_currency_times, buy_currency_time_count, type, vip_func_type);
    return kept != 0 ? kept->times : 0;
}
int getBuyCurrencySerialTime(int local_client_id, int buy_time, int serial_time, int buy_type) { return 0; }
void *getAIExData(int card_sid) { return 0; }
int getActivityRemainTime(int local_client_id, int scene_data_id) { return 0; }
int getFriendGiftIds(int *ids) { return 0; }
void *getFriendGiftData(int guid) { return 0; }
int checkArmyFormation(int local_client_id, int army_formation_id, int card_sid) { return 0; }
/* The coins a coin purchase gives (by how many purchases in a row: 1, or the serial count): 0 until
 * a host puts them with putAllRewardCoin; a negative count forgets them all. */
static struct reward_coin { int serial, coin; } reward_coins[8];
static int reward_coin_count;
void putAllRewardCoin(int serial, int coin)
{
    struct reward_coin row = { serial, coin };
    putRow(reward_coins, reward_coin_count, serial >= 0 ? &row : 0, serial);
}
int getAllRewardCoin(int local_client_id, int serial_time)
{
    struct reward_coin *kept = findRow(reward_coins, reward_coin_count, serial, serial_time);
    return kept != 0 ? kept->coin : 0;
}
/* The player's guide step, which the core holds in its record of the player: -1 (no guide to run)
 * unless a host has put it as the global value "PlayerGuideIndex" (putGlobalVar). */
int getPlayerGuideIndex(int local_client_id)
{
    for (int i = 0; i < global_var_count; i++) if (strcmp(global_vars[i].name, "PlayerGuideIndex") == 0) return (int)global_vars[i].value;
    return -1;
}
/* The player's database id, which the core holds in its record of the player: 0 unless a host has
 * put it as the global value "PlayerDBId" (putGlobalVar). */
long long getPlayerDBId(int local_client_id)
{
    for (int i = 0; i < global_var_count; i++) if (strcmp(global_vars[i].name, "PlayerDBId") == 0) return (long long)global_vars[i].value;
    return 0;
}
int getNextExpeditionFlag(int local_client_id) { return 0; }
/* The expedition's rivals (by the node: the rival player, and the cards of his line-up, up to 8), which
 * the core learns from the server: none until a host puts one with putExpeditionInfo and his cards with
 * putExpeditionCard (not part of ClientDll); a node of 0, or a NULL card, forgets them all. */
#pragma pack(push, 4)
struct expedition_info { long long db_player_id; int scene_node_id, player_level, player_vip_level, head_icon_id, frame_icon_id,
    display_card_sid, fight_ability, pro_id, wing_id, fashion_id, hair_id, hair_color, body_id, body_color, weapon_level;
    char *union_name, *player_name; unsigned char reward_state, win_flag; };
struct card_display_info { int card_sid, fight_ability; unsigned char level, rank; int speed; unsigned char star; };
static struct expedition { int node; struct expedition_info info; } expeditions[16];
static struct expedition_card { long long key; struct card_display_info card; } expedition_cards[64];
#pragma pack(pop)
static int expedition_count, expedition_card_count;
void putExpeditionInfo(int node, struct expedition_info info)
{
    struct expedition row = { node, info };
    struct expedition *kept = putRow(expeditions, expedition_count, node != 0 ? &row : 0, node);
    if (kept != 0) keep_texts(TEXTS(&kept->info.union_name, &kept->info.player_name));
}
void putExpeditionCard(int node, const struct card_display_info *card)
{
    struct expedition_card row = { KEY2(node, card != 0 ? card->card_sid : 0) };
    if (card != 0) row.card = *card;
    putRow(expedition_cards, expedition_card_count, card != 0 ? &row : 0, key);
}
void *getExpeditionInfo(int local_client_id, int node_id, int *count, void **card_display_info)
{
    struct expedition *kept = findRow(expeditions, expedition_count, node, node_id);
    *count = 0;
    for (int i = 0; kept != 0 && i < expedition_card_count && *count < 8; i++)
        if (expedition_cards[i].key >> 32 == node_id) card_display_info[(*count)++] = &expedition_cards[i].card;
    return kept != 0 ? &kept->info : 0;
}
void *getExpeditionSelectInfo(int local_client_id, int nIndex) { return 0; }
int getSkillList(int local_client_id, int *skills) { return 0; }
int getExpTotalStar(int local_client_id) { return 0; }
int getMopupNode(int local_client_id) { return 0; }
int getMopupEndNode(int local_client_id) { return 0; }
void *getExpeditionSkillTable(int local_client_id, int nIndex) { return 0; }
void *getExpeditionBoxTable(int local_client_id, int nIndex, int nLv) { return 0; }
void *getExpeditionDropTable(int local_client_id, int nIndex) { return 0; }
int getExpSkillSelID(int local_client_id, int nIndex) { return 0; }
int getDivinationTime(int local_client_id) { return 0; }
int getExpeditionReward(int node_id, void **rewards, int *gift_flag) { return 0; }
unsigned char getDailyCount(int local_client_id, int count_id) { return 0; }
unsigned char getDailyExtendCount(int local_client_id, int count_id) { return 0; }
/* The player's heroes' health in the expedition (by the card and the camp asked for, a share of their
 * most; 0 is dead): 0 until a host puts one with putPlayerCardDeadFlag (not part of ClientDll); a card
 * of 0 forgets them all. */
static struct card_health { long long key; float rate; } card_healths[64];
static int card_health_count;
void putPlayerCardDeadFlag(int card, int crop, float rate)
{
    struct card_health row = { KEY2(card, crop), rate };
    putRow(card_healths, card_health_count, card != 0 ? &row : 0, key);
}
float getPlayerCardDeadFlag(int local_client_id, int card_sid, int crop)
{
    struct card_health *kept = findRow(card_healths, card_health_count, key, KEY2(card_sid, crop));
    return kept != 0 ? kept->rate : 0;
}
int getTipsFlagNotHappened(int local_client_id, const char *tip_str) { return 0; }
/* The core's VIP table (how many times a VIP level may use a function): 0 until a host puts a count
 * with putVipFuncNum; a negative level forgets them all. */
static struct vip_func { long long key; int num; } vip_funcs[64];
static int vip_func_count;
void putVipFuncNum(int vip_level, int func_type, int num)
{
    struct vip_func row = { KEY2(vip_level, func_type), num };
    putRow(vip_funcs, vip_func_count, vip_level < 0 ? 0 : &row, key);
}
int getVipFuncNum(int local_client_id, int vip_level, int func_type)
{
    struct vip_func *kept = findRow(vip_funcs, vip_func_count, key, KEY2(vip_level, func_type));
    return kept != 0 ? kept->num : 0;
}
int getSVipFunc(int local_client_id, int vip_level, void **svip_func_list) { return 0; }
int getUserBillBoardProp(int local_client_id, int billboard_type) { return 0; }
int getUserPVPBillBoardProp(int local_client_id, int pvp_type, int *value1, int *value2) { return 0; }
/* The core's login-days rewards (by day and activity type: the gift flag, 1 taken, and up to eight
 * rewards): none until a host puts a reward at a time with putActivityReward
 * (a NULL reward puts the flag alone); a negative day forgets them all. */
static struct activity_reward { long long key; int gift_flag, count; struct player_reward rewards[8]; } activity_rewards[32];
static int activity_reward_count;
void putActivityReward(int day, int act_type, int gift_flag, const struct player_reward *reward)
{
    struct activity_reward row = { KEY2(day, act_type) };
    struct activity_reward *kept = keepRow(activity_rewards, activity_reward_count, day >= 0 ? &row : 0, key);
    if (kept == 0) return;
    kept->gift_flag = gift_flag;
    if (reward != 0 && kept->count < 8) kept->rewards[kept->count++] = *reward;
}
int getActivityReward(int local_client_id, int day, int act_type, void **rewards, int *gift_flag)
{
    struct activity_reward *kept = findRow(activity_rewards, activity_reward_count, key, KEY2(day, act_type));
    *gift_flag = kept != 0 ? kept->gift_flag : 0;
    if (kept == 0) return 0;
    for (int i = 0; i < kept->count; i++) rewards[i] = &kept->rewards[i];
    return kept->count;
}
int getGeneralReward(int local_client_id, int field_id, void **rewards) { return 0; }
int getGeneralStoryOpenChestCost(int local_client_id, const char *scene_name, int field_id, int times) { return 0; }
int getGeneralStoryPassedLayerCount(int local_client_id) { return 0; }
int getDisplayRewards(int local_client_id, int field_id, void **rewards) { return 0; }
int getDecomposeRewards(int local_client_id, int pet_pid, void **rewards) { return 0; }
/* The core's limit-system table (which level, server day and field open each system, and its
 * texts): none is loaded, so it is empty until a host puts a record with putLimitSystemData (not
 * part of ClientDll, as putGlobalVar), kept with copies of its texts; one of the same guid replaces
 * it; NULL forgets them all. */
#pragma pack(push, 4)
struct limit_system_data { char *npc_name; int limit_level, limit_open_server_days, guid, limit_field_sid, show_type, open_effect_type; char *system_name, *dialog_str, *icon_name, *btn_name; };
#pragma pack(pop)
static struct limit_system_data limit_systems[128];
static int limit_system_count;
void putLimitSystemData(const struct limit_system_data *data)
{
    struct limit_system_data *kept = putRow(limit_systems, limit_system_count, data, guid);
    if (kept != 0) keep_texts(TEXTS(&kept->npc_name, &kept->system_name, &kept->dialog_str, &kept->icon_name, &kept->btn_name));
}
void *getLimitSystemData(int guid) { return findRow(limit_systems, limit_system_count, guid, guid); }
void *getTopListData(int activity_id, int guid) { return 0; }
void *getGodCardOneScoreReward(int activity_id, int guid) { return 0; }
/* The core's activity index (its config's records of the welfare hub's activities): none is loaded,
 * so it is empty until a host puts a record with putActivityIndexItem (not part of ClientDll, as
 * putGlobalVar), kept with copies of its texts; one of the same id replaces it; NULL forgets them all. */
#pragma pack(push, 4)
struct activity_index_item { char *title, *description, *item_indexs; int show, type; char *icon; int id, level_limit, vip_limit, sort_type; char *corner_mark; };
#pragma pack(pop)
static struct activity_index_item activity_index[64];
static int activity_index_count;
void putActivityIndexItem(const struct activity_index_item *item)
{
    struct activity_index_item *kept = putRow(activity_index, activity_index_count, item, id);
    if (kept != 0) keep_texts(TEXTS(&kept->title, &kept->description, &kept->item_indexs, &kept->icon, &kept->corner_mark));
}
int getActivityIndexItemSum(void) { return activity_index_count; }
void getActivityIndexIDs(int *activity_ids, int activity_id_length) { for (int i = 0; i < activity_id_length && i < activity_index_count; i++) activity_ids[i] = activity_index[i].id; }
void *getActivityIndexItemByActivityID(int activity_id) { return findRow(activity_index, activity_index_count, id, activity_id); }
int getActivityItemSum(void) { return 0; }
void getActivityItemIDs(int *item_ids, int item_id_length) { }
/* The core's activity items (the tasks of a commerce event's tab, which its index record lists): none
 * is loaded until a host puts one with putActivityItem (not part of ClientDll, as putGlobalVar), kept
 * with copies of its texts and its chest rewards as the host points at them; one of the same id
 * replaces it; NULL forgets them all. */
#pragma pack(push, 4)
struct activity_item { char *description; int item_id, show_go_btn, show_progress, complete_value, vip_level_limit; char *jump_sys, *jump_talk; void *chest_rewards[10]; };
#pragma pack(pop)
static struct activity_item activity_items[64];
static int activity_item_count;
void putActivityItem(const struct activity_item *item)
{
    struct activity_item *kept = putRow(activity_items, activity_item_count, item, item_id);
    if (kept != 0) keep_texts(TEXTS(&kept->description, &kept->jump_sys, &kept->jump_talk));
}
void *getActivityItemByItemID(int item_id) { return findRow(activity_items, activity_item_count, item_id, item_id); }
/* A shop's discount in a discount activity (by shop type and activity id: how many purchases it
 * discounts, and its rate in tenths): none until a host puts one with putShopDiscountActivityItem;
 * NULL forgets them all. */
struct shop_discount_unit { int discount_num, discount_val; };
static struct shop_discount { long long key; struct shop_discount_unit unit; } shop_discounts[16];
static int shop_discount_count;
void putShopDiscountActivityItem(unsigned char shop_type, int activity, const struct shop_discount_unit *unit)
{
    struct shop_discount row = { KEY2(shop_type, activity) };
    if (unit != 0) row.unit = *unit;
    putRow(shop_discounts, shop_discount_count, unit != 0 ? &row : 0, key);
}
void *getShopDiscountActivityItemByShopType(unsigned char shoptype, int activityID)
{
    struct shop_discount *kept = findRow(shop_discounts, shop_discount_count, key, KEY2(shoptype, activityID));
    return kept != 0 ? &kept->unit : 0;
}
/* A shop's state in the discount activity, which the core holds for the player (by shop type: the
 * purchases discounted so far and the activity's state, above 0 while it runs for that shop): 0 until
 * a host puts them with putShopDiscountActivityState; a negative shop type forgets them all. */
static struct shop_discount_state { int shop_type, progress, stat; } shop_discount_states[16];
static int shop_discount_state_count;
void putShopDiscountActivityState(int shop_type, int progress, int stat)
{
    struct shop_discount_state row = { shop_type, progress, stat };
    putRow(shop_discount_states, shop_discount_state_count, shop_type >= 0 ? &row : 0, shop_type);
}
void getShopDiscountActivityStateByShopType(int local_client_id, unsigned char shoptype, int *progress, int *stat)
{
    struct shop_discount_state *kept = findRow(shop_discount_states, shop_discount_state_count, shop_type, shoptype);
    *progress = kept != 0 ? kept->progress : 0;
    *stat = kept != 0 ? kept->stat : 0;
}
/* The player's shop-discount state, which the core holds for the player: 0 (none) unless a host has
 * put it as the global value "ShopDiscountStat" (putGlobalVar). */
int getShopDiscountStat(int local_client_id) { return (int)getGlobalVar("ShopDiscountStat"); }
long long getShopDiscountEndTime(int local_client_id) { return 0; }
int getShopDiscountActivityID(int local_client_id) { return 0; }
void *getTowardsPlayerName(int local_client_id) { return 0; }
int getAllLimitSystemDataIds(int *ids)
{
    for (int i = 0; i < limit_system_count; i++) ids[i] = limit_systems[i].guid;
    return limit_system_count;
}
int getAllOneScoreOfGodActivity(int activity_id, int *ids) { return 0; }
int getAllGodCardOneScoreIds(int activity_id, int *ids, int score) { return 0; }
int getAllGodCardTopListActivitys(int activity_id) { return 0; }
int isPassTheFieldNode(int local_client_id, int field_sid) { return 0; }
void *getSAppearaceFuseOdds(int guid, unsigned char type) { return 0; }
void *getSAppearaceFuseFix(int guid) { return 0; }
void *getSAppearanceShop(int guid) { return 0; }
/* The core's fashion table (by the fashion's guid): none is loaded until a host puts one with
 * putFashionData (not part of ClientDll), its texts (each profession's icon, atlas, body and hair
 * resources among them) copied; NULL forgets them all. */
#pragma pack(push, 4)
struct fashion_data { float buffer_scale; int guid, is_show, wear_limit_level; unsigned char quality; int can_fuse, locked_type;
    char *descript, *name; int sell_of_ticket; char *icons[6], *atlases[6], *body_res[6], *hair_res[6];
    int default_body_colors[6], default_hair_colors[6]; };
#pragma pack(pop)
static struct fashion_data fashions[16];
static int fashion_count;
void putFashionData(const struct fashion_data *fashion)
{
    struct fashion_data *kept = putRow(fashions, fashion_count, fashion, guid);
    if (kept != 0) keep_texts(TEXTS(&kept->descript, &kept->name));
    for (int p = 0; kept != 0 && p < 6; p++) keep_texts(TEXTS(&kept->icons[p], &kept->atlases[p], &kept->body_res[p], &kept->hair_res[p]));
}
void *getSFashionData(int guid) { return findRow(fashions, fashion_count, guid, guid); }
int getDisplayEffectsNum(int app_type, int quality) { return 0; }
/* The core's colour plans of a fashion's part (by the fashion's guid, the part, the plan from 1): none
 * is loaded until a host puts one with putColorStyleData (not part of ClientDll), costing nothing; a
 * fashion of 0 forgets them all. */
#pragma pack(push, 4)
struct color_style_data { const char *name; int cost_item_id, cost_item_cout, money; int fashion_colors[6]; };
#pragma pack(pop)
static struct { int fashion, type, plan; struct color_style_data data; } color_styles[16];
static int color_style_count;
void putColorStyleData(int fashion, int type, int plan, const char *name)
{
    if (fashion == 0) { color_style_count = 0; return; }
    if (color_style_count == sizeof color_styles / sizeof color_styles[0]) return;
    memset(&color_styles[color_style_count], 0, sizeof color_styles[0]);
    color_styles[color_style_count].fashion = fashion; color_styles[color_style_count].type = type;
    color_styles[color_style_count].plan = plan; color_styles[color_style_count].data.name = strdup(name);
    color_style_count++;
}
void *getSColorStyleData(int Fashion_id, int style_type, int plan_id)
{
    for (int i = 0; i < color_style_count; i++)
        if (color_styles[i].fashion == Fashion_id && color_styles[i].type == style_type && color_styles[i].plan == plan_id) return &color_styles[i].data;
    return 0;
}
void *getSAppearanceAttriValue(int type, int quality, int attri_type) { return 0; }
void *getSAppearanceItems(int guid, int *num, void **effect_data, int *prop_num, int *prop_types, double *prop_values) { return 0; }
int getSAppearaceFuseStoneAll(void **item) { return 0; }
int getSWarSoulActiveAll(void **items) { return 0; }
int getSAllWarSoulAttri(int local_client_id, int *index, int *value) { return 0; }
void *getSWarSoulActive(int id) { return 0; }
void *getSAppearanceLockEffect(int num) { return 0; }
void *getSAppearaceBaptizeRefine(int quality, int type) { return 0; }
void *getSAppearaceFuseStone(int guid) { return 0; }
void *getSAppearaceEffects(int guid, int *quality_num, int *quality, int *param_x, int *param_i) { return 0; }
void *getSWarSoulAwaken(int id, int rank) { return 0; }
void *getSWarSoulStar(int id, int star_level) { return 0; }
void *getSWarSoulStarResonance(int star_level) { return 0; }
void *getSWarSoulStarResonanceOnIndex(int index) { return 0; }
void *getSWarSoulStrengthenResonance(int id) { return 0; }
void *getSWarSoulStrengthenResonanceOnLevel(int level) { return 0; }
void *getSWarSoulStrengthen(int id, int level) { return 0; }
int getWingsProps(int guid, int *types, double *values) { return 0; }
int getFashionProps(int guid, int *types, double *values) { return 0; }
int getColorStyleDataNumOnProf(int Fashion_id, int style_type, int prof)
{
    int count = 0;
    for (int i = 0; i < color_style_count; i++) if (color_styles[i].fashion == Fashion_id && color_styles[i].type == style_type) count++;
    return count;
}
/* The player's record in the real-time PvP (his camp, score and counts), which the core learns from
 * the server: none until a host puts it with putHuLaoPvpInfo; NULL forgets it. */
#pragma pack(push, 4)
struct player_arena { double black_time; int arena_score; long long remain_reborn_time; int camp_flag, win_count, fail_count, draw_count,
    serial_win_count, get_fb_flag, finish_flag; long long clear_time; unsigned char max_serial_win_count; };
#pragma pack(pop)
static struct player_arena hulao_pvp_info;
static int hulao_pvp_info_set;
void putHuLaoPvpInfo(const struct player_arena *info)
{
    hulao_pvp_info_set = info != 0;
    if (info != 0) hulao_pvp_info = *info;
}
void *getHuLaoPvpInfo(int local_client_id) { return hulao_pvp_info_set ? &hulao_pvp_info : 0; }
int getHuLaoRevengeList(int local_client_id, int *revenge_list) { return 0; }
float getHuLaoCardDeadFlag(int local_client_id, int card_sid) { return 0; }
void *showHuLaoSortReward(int local_client_id, int guid) { return 0; }
/* The player's real-time PvP records (a kind, a number, a name), which the core learns from the server:
 * none until a host adds one with putPvpFightRecord (its name copied), listed in the order added, up
 * to 50; NULL forgets them all. */
#pragma pack(push, 4)
struct pvp_record { unsigned char record_type; int record_param; char *record_str; };
#pragma pack(pop)
static struct pvp_record pvp_records[50];
static int pvp_record_count;
void putPvpFightRecord(const struct pvp_record *record)
{
    struct pvp_record *kept = addRow(pvp_records, pvp_record_count, record);
    if (kept != 0) keep_texts(TEXTS(&kept->record_str));
}
int getPvpFightRecord(int local_client_id, void **record_list) { return list_rows(pvp_records, pvp_record_count, sizeof pvp_records[0], record_list); }
/* The real-time PvP gifts' rewards (by the gift's drop type, up to 10 each): none until a host puts
 * one with putHuLaoExReward; a NULL reward forgets them all. */
static struct hulao_ex_reward { unsigned char drop_type; struct player_reward reward; } hulao_ex_rewards[32];
static int hulao_ex_reward_count;
void putHuLaoExReward(unsigned char drop_type, const struct player_reward *reward)
{
    struct hulao_ex_reward row = { drop_type };
    if (reward != 0) row.reward = *reward;
    addRow(hulao_ex_rewards, hulao_ex_reward_count, reward != 0 ? &row : 0);
}
int showHuLaoExReward(int local_client_id, unsigned char type, void **reward_list)
{
    int n = 0;
    for (int i = 0; i < hulao_ex_reward_count && n < 10; i++) if (hulao_ex_rewards[i].drop_type == type) reward_list[n++] = &hulao_ex_rewards[i].reward;
    return n;
}
/* The PvP match open now (the core's schedule and its PvP table): none, so getNowMatchPvpData
 * answers no type and getPvpData no row, until a host puts the open match's row and its window
 * with putPvpMatch (not part of ClientDll, as putGlobalVar); NULL forgets it. */
#pragma pack(push, 4)
struct pvp_data { int pvp_type; int open_day[7]; int ex_win, drop_type1, drop_type2; };
#pragma pack(pop)
static struct pvp_data pvp_match;
static long long pvp_match_begin, pvp_match_end;
static int pvp_match_set;
void putPvpMatch(const struct pvp_data *row, long long begin, long long end)
{
    pvp_match_set = row != 0;
    if (row != 0) { pvp_match = *row; pvp_match_begin = begin; pvp_match_end = end; }
}
int getNowMatchPvpData(int local_client_id, unsigned char *pvp_type, long long *begin_time, long long *end_time)
{
    if (pvp_match_set) { *pvp_type = (unsigned char)pvp_match.pvp_type; *begin_time = pvp_match_begin; *end_time = pvp_match_end; }
    return 0;
}
/* The open match's rolling records (a kind, a number, the camp, the two names), which the server
 * hands the core: none until a host adds one with putNowMatchPvpRollRecord (names copied), listed in
 * the order added, up to 10; NULL forgets them all. */
#pragma pack(push, 4)
struct pvp_roll_record { unsigned char record_type; int record_param; unsigned char camp_flag; char *src_name, *target_name; };
#pragma pack(pop)
static struct pvp_roll_record pvp_roll_records[10];
static int pvp_roll_record_count;
void putNowMatchPvpRollRecord(const struct pvp_roll_record *record)
{
    struct pvp_roll_record *kept = addRow(pvp_roll_records, pvp_roll_record_count, record);
    if (kept != 0) keep_texts(TEXTS(&kept->src_name, &kept->target_name));
}
int getNowMatchPvpRollRecord(int local_client_id, void **roll_list) { return list_rows(pvp_roll_records, pvp_roll_record_count, sizeof pvp_roll_records[0], roll_list); }
void *getPvpData(int local_client_id, unsigned char type, int opend_day) { return pvp_match_set && pvp_match.pvp_type == type ? &pvp_match : 0; }
void *getPvpTargetData(int local_client_id) { return 0; }
void *getPveTargetData(int local_client_id) { return 0; }
void *getSWingsData(int guid) { return 0; }
void *getSWarSoulLevelData(int level) { return 0; }
int getWarSoulProps(int level, int *types, double *values) { return 0; }
int getWarSoulFightAbility(int level) { return 0; }
int getWarSoulMaxLevel(void) { return 0; }
int getSCountOfAppearaceFuseOdds(void) { return 0; }
void *getSOneOfAppearaceFuseOdds(int index) { return 0; }
int getSCountOfAppearaceFuseFix(void) { return 0; }
void *getSOneOfAppearaceFuseFix(int index) { return 0; }
int getSWingsAbility(int guid) { return 0; }
int getSWarSoulAbility(int local_client_id, int id) { return 0; }
int getSFashionAbility(int guid) { return 0; }
int getSCountOfWingsData(void) { return 0; }
void *getSOneOfWingsData(int index) { return 0; }
int getSCountOfFashionData(void) { return 0; }
void *getSOneOfFashionData(int index) { return 0; }
int getSCountOfFashionShop(void) { return 0; }
void *getSOneOfFashionShop(int id) { return 0; }
int getSCountOfWingsShop(void) { return 0; }
void *getSOneOfWingsShop(int id) { return 0; }
void *getSForceLimitData(int scene_id, int node_id) { return 0; }
int getVipShopItemGroupCount(void) { return 0; }
int getVipShopItemGroupInfo(int group_index, int *vip_level, float *original_price, float *present_price, int *limit_times) { return 0; }
int getVipShopItemInfo(int group_index, int item_index, int *item_type, int *item_id, int *item_count) { return 0; }
/* The word filter filters nothing: it hands back a copy of the text it is given. */
static char filtered_words[1024];
void *filterSensitiveWords(const char *content)
{
    int i = 0;
    for (; content && content[i] && i < (int)sizeof(filtered_words) - 1; i++) filtered_words[i] = content[i];
    filtered_words[i] = 0;
    return filtered_words;
}
void *getSlotReward(int num, int index) { return 0; }
int getSlotNum(int local_client_id, int *play_num, int *reset_num) { return 0; }
int getSlotMaxNum(int local_client_id, int level, int *play_num, int *reset_num) { return 0; }
/* Whether the family's activities are on (0 the prayer, 1 the god blessing, 2 the robbers), which the
 * core learns from the server: 1 is on, none is until a host puts it with putFamilyActivityOpen (not
 * part of ClientDll, as putGlobalVar); a negative type puts them all off. */
static int family_activity_open[8];
void putFamilyActivityOpen(int type, int open)
{
    if (type < 0) memset(family_activity_open, 0, sizeof family_activity_open);
    else if (type < 8) family_activity_open[type] = open;
}
int getFamilyActivityOpen(int local_client_id, int activity_type) { return activity_type >= 0 && activity_type < 8 ? family_activity_open[activity_type] : 0; }
int getRoundDropRewardByType(int local_client_id, unsigned char type, unsigned char *ex_para, void **rewards) { return 0; }
int getChallegeEverydayReward(unsigned char guid, int *reputation, void **rewards) { return 0; }
int getQQVipAwardItem(int type, void **objs) { return 0; }
/* The core's artifact (special weapon) quality rows, each costing coins (reward type 1) and an item
 * (type 4), and the player's weapon, which stands at the first row's level with its attributes 0:
 * none until a host puts a row with putWeaponQuality (not part of ClientDll); a level of -1 forgets
 * them all. */
#pragma pack(push, 4)
struct weapon_quality_item { const char *desc, *icon; struct player_reward *item_cost, *money_cost; void *attrs[10], *soaring_cost[10]; };
#pragma pack(pop)
static struct { int level; struct weapon_quality_item item; struct player_reward item_cost, money_cost; } weapon_qualities[10];
static int weapon_quality_count;
void putWeaponQuality(int level, int coin, int item, int item_count)
{
    if (level == -1) { weapon_quality_count = 0; return; }
    if (weapon_quality_count == sizeof weapon_qualities / sizeof weapon_qualities[0]) return;
    memset(&weapon_qualities[weapon_quality_count], 0, sizeof weapon_qualities[0]);
    weapon_qualities[weapon_quality_count].level = level;
    weapon_qualities[weapon_quality_count].item.desc = weapon_qualities[weapon_quality_count].item.icon = "";
    weapon_qualities[weapon_quality_count].money_cost.type = 1; weapon_qualities[weapon_quality_count].money_cost.count = coin;
    weapon_qualities[weapon_quality_count].item_cost.type = 4; weapon_qualities[weapon_quality_count].item_cost.id = item;
    weapon_qualities[weapon_quality_count].item_cost.count = item_count;
    weapon_quality_count++;
}
int getWeaponQualityItem(int level, void **objs)
{
    for (int i = 0; i < weapon_quality_count; i++)
        if (weapon_qualities[i].level == level)
        {
            weapon_qualities[i].item.item_cost = &weapon_qualities[i].item_cost;
            weapon_qualities[i].item.money_cost = &weapon_qualities[i].money_cost;
            objs[0] = &weapon_qualities[i].item;
            return 1;
        }
    return 0;
}
/* The core's artifact talent trees (five pages of five lines of five talents), each talent's level and
 * exp, and its table row (a text and its first level's exp and value): no page is loaded until a host
 * puts a talent with putWeaponTalent (not part of ClientDll), the page's others then locked (level -1);
 * a page of -1 forgets them all. */
struct weapon_talent_level { int line, attr, level, exp; };
struct weapon_talent_row { int max_exp, value; };
static struct { int held; struct weapon_talent_level levels[25]; const char *descs[25]; struct weapon_talent_row rows[25]; } weapon_talents[5];
void putWeaponTalent(int page, const struct weapon_talent_level *talent, const char *desc, const struct weapon_talent_row *row)
{
    if (page < 0 || page >= 5) { memset(weapon_talents, 0, sizeof weapon_talents); return; }
    for (int i = 0; i < 25 && !weapon_talents[page].held; i++)
    {
        weapon_talents[page].levels[i].line = i / 5; weapon_talents[page].levels[i].attr = i % 5;
        weapon_talents[page].levels[i].level = -1; weapon_talents[page].descs[i] = "";
    }
    weapon_talents[page].held = 1;
    int i = talent->line * 5 + talent->attr;
    weapon_talents[page].levels[i] = *talent; weapon_talents[page].descs[i] = strdup(desc); weapon_talents[page].rows[i] = *row;
}
int getWeaponTalentItem(int type, int line, int attr, void **objs)
{
    if (type < 0 || type >= 5 || !weapon_talents[type].held || line < 0 || line >= 5 || attr < 0 || attr >= 5) return 0;
    objs[0] = objs[2] = (void *)weapon_talents[type].descs[line * 5 + attr];
    objs[3] = &weapon_talents[type].rows[line * 5 + attr];
    return 1;
}
/* The core's scene games (by type: its duration, its cost's currency and amount, its name, icon,
 * text and their images, handed out as its list of values) and their rewards (by game type, player
 * level and result, up to six, put one at a time): none is loaded until a host puts one with
 * putSceneGameItem or putSceneGameReward (texts copied); a negative type forgets them all. */
static struct scene_game { int type, duration, money_type, money_count; char *name, *icon, *desc, *name_img, *desc_img; } scene_games[8];
static struct scene_game_reward { struct { int type, level, result; } key; int count; struct player_reward rewards[6]; } scene_game_rewards[32];
static int scene_game_count, scene_game_reward_count;
void putSceneGameItem(int type, int duration, int money_type, int money_count, char *name, char *icon, char *desc, char *name_img, char *desc_img)
{
    struct scene_game row = { type, duration, money_type, money_count, name, icon, desc, name_img, desc_img };
    struct scene_game *kept = putRow(scene_games, scene_game_count, type >= 0 ? &row : 0, type);
    if (kept != 0) keep_texts(TEXTS(&kept->name, &kept->icon, &kept->desc, &kept->name_img, &kept->desc_img));
}
int getSceneGameItem(int type, void **objs)
{
    struct scene_game *kept = findRow(scene_games, scene_game_count, type, type);
    if (kept == 0) return 0;
    void *item[] = { (void *)(long)kept->type, (void *)(long)kept->duration, (void *)(long)kept->money_type, (void *)(long)kept->money_count,
        kept->name, kept->icon, kept->desc, kept->name_img, kept->desc_img };
    memcpy(objs, item, sizeof item);
    return 1;
}
void putSceneGameReward(int type, int level, int result, const struct player_reward *reward)
{
    struct scene_game_reward row = { { type, level, result } };
    struct scene_game_reward *kept = keepRow(scene_game_rewards, scene_game_reward_count, type >= 0 ? &row : 0, key);
    if (kept != 0 && reward != 0 && kept->count < 6) kept->rewards[kept->count++] = *reward;
}
int getSceneGameReward(int type, int level, int result, void **objs)
{
    struct scene_game_reward row = { { type, level, result } };
    struct scene_game_reward *kept = find_row(scene_game_rewards, scene_game_reward_count, sizeof row, &row.key, KEY_OF(scene_game_rewards, key));
    for (int i = 0; kept != 0 && i < kept->count; i++) objs[i] = &kept->rewards[i];
    return kept != 0;
}
int getDropItem(int dropID, int *count, int *reward_type, int *reward_id, int *reward_count) { return 0; }
/* The core's farm lands (by the player's database id and the land's id): none is loaded until a host
 * puts one with putFarmInfo (not part of ClientDll); NULL forgets them all. */
#pragma pack(push, 4)
struct farm_data_info { int plant_id, begin_time; float buff_rate; long long steal_times; int steal_vec[10]; long long muck_times; int muck_vec[10]; int id; };
#pragma pack(pop)
static struct farm_land { long long key; struct farm_data_info info; } farm_lands[64];
static int farm_land_count;
void putFarmInfo(int player, const struct farm_data_info *info)
{
    struct farm_land row = { 0 };
    if (info != 0) { row.key = KEY2(player, info->id); row.info = *info; }
    putRow(farm_lands, farm_land_count, info != 0 ? &row : 0, key);
}
int getFarmInfo(int player_db_id, int *count, void **objs)
{
    *count = 0;
    for (int i = 0; i < farm_land_count && *count < 20; i++) if (farm_lands[i].key >> 32 == player_db_id) objs[(*count)++] = &farm_lands[i].info;
    return *count > 0;
}
int getStealLog(int local_client_id, int *count, void **objs) { return 0; }
int getMuckLog(int local_client_id, int *count, void **objs) { return 0; }
/* The player's bought farm buffs (the buyer's database id, the buff's id, its begin), one row a
 * purchase, listed in the order put: none until a host puts one with putFarmBuffer; NULL forgets them all. */
static struct farm_buff { int player, buffer, begin; } farm_buffs[20];
static int farm_buff_count;
void putFarmBuffer(const struct farm_buff *buff)
{
    addRow(farm_buffs, farm_buff_count, buff);
}
int getFarmBuffer(int local_client_id, int *count, void **objs)
{
    *count = list_rows(farm_buffs, farm_buff_count, sizeof farm_buffs[0], objs);
    return *count > 0;
}
/* The core's farm buffs (by id: name, effect, time, cost, text and rewards as the host points at them):
 * none is loaded until a host puts one with putFarmBufferTable (texts copied); NULL forgets them all. */
#pragma pack(push, 4)
struct farm_buffer { char *name; int effect; long long time; int cost; char *des; void *rewards[10]; };
#pragma pack(pop)
static struct farm_buffer_row { struct farm_buffer buffer; int id; } farm_buffers[8];
static int farm_buffer_count;
void putFarmBufferTable(int id, const struct farm_buffer *buffer)
{
    struct farm_buffer_row row = { .id = id };
    if (buffer != 0) row.buffer = *buffer;
    struct farm_buffer_row *kept = putRow(farm_buffers, farm_buffer_count, buffer != 0 ? &row : 0, id);
    if (kept != 0) keep_texts(TEXTS(&kept->buffer.name, &kept->buffer.des));
}
void *getFarmBufferTable(int nBufferID)
{
    struct farm_buffer_row *kept = findRow(farm_buffers, farm_buffer_count, id, nBufferID);
    return kept != 0 ? &kept->buffer : 0;
}
float getEnhanceParama(int local_client_id, unsigned char scene_type) { return 0; }
int getWeaponTalentLevelAttr(int local_client_id, int type, void **objs)
{
    if (type < 0 || type >= 5 || !weapon_talents[type].held) return 0;
    for (int i = 0; i < 25; i++) objs[i] = &weapon_talents[type].levels[i];
    return 1;
}
int getWeaponQualityLevelAttr(int local_client_id, int *level, int *fight, unsigned char *visible, unsigned char *is_max, int *attr)
{
    if (weapon_quality_count == 0) return 0;
    *level = weapon_qualities[0].level;
    return 1;
}
int getWeaponTalentResetItems(int local_client_id, int page, int *item_id, int *item_cnt, int *money, int *coin) { return 0; }
int getFamilyDonateRet(int lev, int count, int diamond_flag) { return 0; }
/* The core's family level tables: a level's row (its member cap, which getFamilyMaxMemberNum gives
 * too, its building costs, warehouse caps, donation returns) and the prayer's row of a level: none is
 * loaded until a host puts one with putFamilyTableCell or putFamilyPrayCell; NULL forgets them all. */
#pragma pack(push, 4)
struct family_table_cell { int daily_cost, max_members, build_lev_costs[20], lev, rest[132]; };
struct family_pray_cell { int lev; double during; int max_pray; long long person_pray_times; int pray_cost, open_stone_cost; };
#pragma pack(pop)
static struct family_table_cell family_table_cells[16];
static struct family_pray_cell family_pray_cells[16];
static int family_table_cell_count, family_pray_cell_count;
void putFamilyTableCell(const struct family_table_cell *cell) { putRow(family_table_cells, family_table_cell_count, cell, lev); }
void putFamilyPrayCell(int lev, const void *cell)
{
    struct family_pray_cell row = { lev };
    if (cell != 0) memcpy(&row.during, cell, sizeof row - offsetof(struct family_pray_cell, during));
    putRow(family_pray_cells, family_pray_cell_count, cell != 0 ? &row : 0, lev);
}
void *getFamilyTableCell(int lev) { return findRow(family_table_cells, family_table_cell_count, lev, lev); }
void *getFamilyPrayCell(int lev)
{
    struct family_pray_cell *kept = findRow(family_pray_cells, family_pray_cell_count, lev, lev);
    return kept != 0 ? &kept->during : 0;
}
/* The top level of a family building (by Family_Build_Def), which the core's tables hold: 0 until a
 * host puts it with putFamilyBuildMaxLev; a negative building forgets them all. */
static struct family_build_max_lev { int build, lev; } family_build_max_levs[8];
static int family_build_max_lev_count;
void putFamilyBuildMaxLev(int build, int lev)
{
    struct family_build_max_lev row = { build, lev };
    putRow(family_build_max_levs, family_build_max_lev_count, build >= 0 ? &row : 0, build);
}
int getFamilyBuildMaxLev(int build)
{
    struct family_build_max_lev *kept = findRow(family_build_max_levs, family_build_max_lev_count, build, build);
    return kept != 0 ? kept->lev : 0;
}
/* The core's training platforms and its treasure chests (each by its guid, counted from 1): none is
 * loaded until a host puts one with putPracticedData or putChestData; NULL forgets them all. */
#pragma pack(push, 4)
struct practiced_data { int page, guid; long long unlcok_money; int unlcok_level, p_model; char *p_pos; };
struct chest_data { int guid; char *p_title, *p_icon; int cost_1, cost_10; char *p_reward_type; int cost_num, day_times, cost_type, is_need_cd; };
#pragma pack(pop)
static struct practiced_data practiced[32];
static struct chest_data chests[16];
static int practiced_count, chest_count;
void putPracticedData(const struct practiced_data *platform)
{
    struct practiced_data *kept = putRow(practiced, practiced_count, platform, guid);
    if (kept != 0) keep_texts(TEXTS(&kept->p_pos));
}
void putChestData(const struct chest_data *chest)
{
    struct chest_data *kept = putRow(chests, chest_count, chest, guid);
    if (kept != 0) keep_texts(TEXTS(&kept->p_title, &kept->p_icon, &kept->p_reward_type));
}
int getPracticedDataCount(void) { return practiced_count; }
int getChestDataCount(void) { return chest_count; }
void *getPracticedData(int index) { return findRow(practiced, practiced_count, guid, index); }
void *getChestData(int index) { return findRow(chests, chest_count, guid, index); }
void *getTeamMatchCell(int id) { return 0; }
void *getTeamPartner(int id, int index) { return 0; }
void *getTeamInfo(int id) { return 0; }
int getTeamPartnerCount(int id) { return 0; }
void *getActiveOpenAtCell(int id) { return 0; }
void *getDungeonInfo(int id) { return 0; }
void *getDungeonMonster(int dungeonId, int index) { return 0; }
int getDungeonMonsterCount(int dungeonId) { return 0; }
void *getDungeonWarrior(int dungeonId, int index) { return 0; }
int getDungeonWarriorCount(int dungeonId) { return 0; }
void *getDungeonBoss(int dungeonId) { return 0; }
void *getDungeonStats(int dungeonId) { return 0; }
/* Other players as the core learned them (queryPersonalLineup): their info (by the player's id) and
 * the cards of their line-ups (by the player and the army, in the order put): none until a host puts
 * them with putPersonalInfo and putPersonalLineupCard (not part of ClientDll); NULL forgets them all. */
#pragma pack(push, 4)
struct personal_info { char *name; int head_icon, lev, vip, fightability; char *family_name; };
struct person_card_detail { int card_sid, hp, speed, phy_atk, magic_atk, phy_def, magic_def, skill_levels[4], fightability;
    unsigned char level, rank, star; };
#pragma pack(pop)
static struct personal { long long id; struct personal_info info; } personals[16];
static struct { long long id; unsigned char army; struct person_card_detail card; } lineup_cards[64];
static int personal_count, lineup_card_count;
void putPersonalInfo(long long id, const struct personal_info *info)
{
    struct personal row = { id };
    if (info != 0) row.info = *info;
    struct personal *kept = putRow(personals, personal_count, info != 0 ? &row : 0, id);
    if (kept != 0) keep_texts(TEXTS(&kept->info.name, &kept->info.family_name));
}
void putPersonalLineupCard(long long id, unsigned char army, const struct person_card_detail *card)
{
    if (card == 0) { lineup_card_count = 0; return; }
    if (lineup_card_count == sizeof lineup_cards / sizeof lineup_cards[0]) return;
    lineup_cards[lineup_card_count].id = id; lineup_cards[lineup_card_count].army = army;
    lineup_cards[lineup_card_count++].card = *card;
}
int getPersonalLineupCardNum(long long p_id, unsigned char army)
{
    int count = 0;
    for (int i = 0; i < lineup_card_count; i++) if (lineup_cards[i].id == p_id && lineup_cards[i].army == army) count++;
    return count;
}
void *getPersonalLineupCard(long long p_id, unsigned char army, int index)
{
    for (int i = 0; i < lineup_card_count; i++) if (lineup_cards[i].id == p_id && lineup_cards[i].army == army && index-- == 0) return &lineup_cards[i].card;
    return 0;
}
void *getPersonalInfo(long long id)
{
    struct personal *kept = findRow(personals, personal_count, id, id);
    return kept != 0 ? &kept->info : 0;
}
int getPersonalClass(const char *constext_str) { return 0; }
int getRandCardID(int type) { return 0; }
int fightFieldPassed(int client_id, int field_id) { return 0; }
/* The core's farm tables: a locked land's opening condition (by the land's id) and the plants (by
 * their id, counted from 1): none is loaded until a host puts one with putFarmConfigData or
 * putFarmPlantsData (not part of ClientDll); NULL forgets them all. */
#pragma pack(push, 4)
struct farm_config { int condition1, condition2; };
struct farm_data { int state_time1; char *stage_mode1, *stage_mode2, *stage_mode3; int seed_id, speed_up_cost;
    long long max_steal_times, max_muck_times; int muck_per; float steal_per; char *plants_name;
    int output_per_seed, seed_no, product_type, product_id, id, plant_state, user_lv; };
#pragma pack(pop)
static struct farm_land_config { int id; struct farm_config config; } farm_configs[20];
static struct farm_data farm_plants[32];
static int farm_config_count, farm_plant_count;
void putFarmConfigData(int id, const struct farm_config *config)
{
    struct farm_land_config row = { id };
    if (config != 0) row.config = *config;
    putRow(farm_configs, farm_config_count, config != 0 ? &row : 0, id);
}
void *getFarmConfigData(int nID)
{
    struct farm_land_config *kept = findRow(farm_configs, farm_config_count, id, nID);
    return kept != 0 ? &kept->config : 0;
}
int getFarmConfigSize(void) { return farm_config_count; }
void putFarmPlantsData(const struct farm_data *plant)
{
    struct farm_data *kept = putRow(farm_plants, farm_plant_count, plant, id);
    if (kept != 0) keep_texts(TEXTS(&kept->stage_mode1, &kept->stage_mode2, &kept->stage_mode3, &kept->plants_name));
}
void *getFarmPlantsData(int nID) { return findRow(farm_plants, farm_plant_count, id, nID); }
int getFarmPlantsSize(void) { return farm_plant_count; }
int getCurFightingStatus(int local_client_id) { return 0; }
int getSouthArmyForm(int local_client_id) { return 0; }
/* The plot of each city of the barbarian invasion (by the city's id: the plot's id and its reward's
 * state, 0 not reached, 1 to claim, 2 claimed): none until a host puts one with putSouthSecret; a city
 * of 0 forgets them all. */
static struct south_secret { int city, plot; unsigned char status; } south_secrets[16];
static int south_secret_count;
void putSouthSecret(int city, int plot, unsigned char status)
{
    struct south_secret row = { city, plot, status };
    putRow(south_secrets, south_secret_count, city != 0 ? &row : 0, city);
}
float getSouthSecret(int local_client_id, int nBattleIndex, int *nSecectRandom, unsigned char *status)
{
    struct south_secret *kept = findRow(south_secrets, south_secret_count, city, nBattleIndex);
    if (kept != 0) { *nSecectRandom = kept->plot; *status = kept->status; }
    return 0;
}
/* The player's heroes' health in the barbarian invasion (by the card and the camp asked for, a share of
 * their most; 0 is dead): 0 until a host puts one with putSouthCardHPRate; a card of 0 forgets them all. */
static struct card_health south_card_healths[64];
static int south_card_health_count;
void putSouthCardHPRate(int card, int crop, float rate)
{
    struct card_health row = { KEY2(card, crop), rate };
    putRow(south_card_healths, south_card_health_count, card != 0 ? &row : 0, key);
}
float getSouthCardHPRate(int local_client_id, int card_sid, int crop)
{
    struct card_health *kept = findRow(south_card_healths, south_card_health_count, key, KEY2(card_sid, crop));
    return kept != 0 ? kept->rate : 0;
}
/* The invasion's plots (by id: a title, two texts, its reward's id, the heroes it names), its bounties
 * (by id: a text, the count to reach, its reward's id; getSouthAchmentSize counts them) and the
 * player's progress on each bounty (by the bounty's id: the count, 0 not reached, 1 to claim, 2
 * claimed): none is loaded until a host puts one with putSouthSecretRandom, putSouthAchmentData or
 * putSouthArchData (texts copied); NULL forgets them all. */
#pragma pack(push, 4)
struct south_secret_random { char *title, *content1, *content2; int reward_id, card_ids[10]; };
struct south_achment { char *des; int id, type_value, reward_id; };
struct south_arch_data { int count, status; };
#pragma pack(pop)
static struct south_plot { struct south_secret_random data; int id; } south_plots[16];
static struct south_achment south_achments[16];
static struct south_arch { struct south_arch_data data; int id; } south_archs[16];
static int south_plot_count, south_achment_count, south_arch_count;
void putSouthSecretRandom(int id, const struct south_secret_random *plot)
{
    struct south_plot row = { .id = id };
    if (plot != 0) row.data = *plot;
    struct south_plot *kept = putRow(south_plots, south_plot_count, plot != 0 ? &row : 0, id);
    if (kept != 0) keep_texts(TEXTS(&kept->data.title, &kept->data.content1, &kept->data.content2));
}
void *getSouthSecretRandom(int nID)
{
    struct south_plot *kept = findRow(south_plots, south_plot_count, id, nID);
    return kept != 0 ? &kept->data : 0;
}
void putSouthArchData(int id, const struct south_arch_data *data)
{
    struct south_arch row = { .id = id };
    if (data != 0) row.data = *data;
    putRow(south_archs, south_arch_count, data != 0 ? &row : 0, id);
}
void *getSouthArchData(int local_client_id, int nID)
{
    struct south_arch *kept = findRow(south_archs, south_arch_count, id, nID);
    return kept != 0 ? &kept->data : 0;
}
void putSouthAchmentData(const struct south_achment *bounty)
{
    struct south_achment *kept = putRow(south_achments, south_achment_count, bounty, id);
    if (kept != 0) keep_texts(TEXTS(&kept->des));
}
void *getSouthAchmentData(int nID) { return findRow(south_achments, south_achment_count, id, nID); }
int getSouthAchmentSize(void) { return south_achment_count; }
/* The core's barbarian invasion: its cities (by id: their fields, model, name, texts, reward id), the
 * state of each battle (by its field: 0 not open, 1 current, 2 passed, 3 open; its replay) and a city's
 * first kill (by the city's id): none is loaded until a host puts one with putSouthAttackData,
 * putSouthData or putSouthTrunkData (texts copied); NULL forgets them all. */
#pragma pack(push, 4)
struct south_attack { int field_ids[10], id; char *model_name, *name, *des, *content; int reward_id; };
struct south_data { int state; char *replay; };
struct south_trunk_data { char *first_blood; };
#pragma pack(pop)
static struct south_battle { struct south_data data; int field; } south_battles[64];
static struct south_trunk { struct south_trunk_data data; int city; } south_trunks[16];
static struct south_attack south_attacks[16];
static int south_attack_count, south_battle_count, south_trunk_count;
void putSouthAttackData(const struct south_attack *city)
{
    struct south_attack *kept = putRow(south_attacks, south_attack_count, city, id);
    if (kept != 0) keep_texts(TEXTS(&kept->model_name, &kept->name, &kept->des, &kept->content));
}
void *getSouthAttackData(int nID) { return findRow(south_attacks, south_attack_count, id, nID); }
int getSouthAttackSize(void) { return south_attack_count; }
void putSouthData(int field, const struct south_data *data)
{
    struct south_battle row = { .field = field };
    if (data != 0) row.data = *data;
    struct south_battle *kept = putRow(south_battles, south_battle_count, data != 0 ? &row : 0, field);
    if (kept != 0) keep_texts(TEXTS(&kept->data.replay));
}
void *getSouthData(int client_id, int nBattleId)
{
    struct south_battle *kept = findRow(south_battles, south_battle_count, field, nBattleId);
    return kept != 0 ? &kept->data : 0;
}
void putSouthTrunkData(int city, const struct south_trunk_data *data)
{
    struct south_trunk row = { .city = city };
    if (data != 0) row.data = *data;
    struct south_trunk *kept = putRow(south_trunks, south_trunk_count, data != 0 ? &row : 0, city);
    if (kept != 0) keep_texts(TEXTS(&kept->data.first_blood));
}
void *getSouthTrunkData(int client_id, int nBattleId)
{
    struct south_trunk *kept = findRow(south_trunks, south_trunk_count, city, nBattleId);
    return kept != 0 ? &kept->data : 0;
}
void *getFamilyProcess(int client_id, int *count, void **objs) { return 0; }
/* The invasion's rewards (by id: a battle's field, a city's, a bounty's or a plot's reward id), up to
 * ten each, put one at a time: none until a host puts one with putSouthAttackReward; a negative id
 * forgets them all. */
static struct south_reward { int id, count; struct player_reward rewards[10]; } south_rewards[64];
static int south_reward_count;
void putSouthAttackReward(int id, const struct player_reward *reward)
{
    struct south_reward row = { id };
    struct south_reward *kept = keepRow(south_rewards, south_reward_count, id >= 0 ? &row : 0, id);
    if (kept != 0 && reward != 0 && kept->count < 10) kept->rewards[kept->count++] = *reward;
}
int getSouthAttackReward(int field_id, int *reward_time, int *once_flag, void **objs)
{
    struct south_reward *kept = findRow(south_rewards, south_reward_count, id, field_id);
    for (int i = 0; kept != 0 && i < kept->count; i++) objs[i] = &kept->rewards[i];
    return kept != 0 ? kept->count : 0;
}
int getSouthAttackRewardSize(void) { return 0; }
void *getLoyalData(int nID) { return 0; }
/* The core's generals' tables, their levels (the stage, level and loyalty of each row) and their
 * teams (a team's group, name and its three generals, each with its gift item and icon): no row is
 * loaded until a host puts a level row and a team row with putLoyalData (not part of ClientDll); NULL
 * forgets them all. */
#pragma pack(push, 4)
struct loyal_level { int id, stage, level, loyalty, speed, allspeed, hp, phy_attack, mag_attack, phy_defence, mag_defence, crit, hit, dodge; };
struct loyal_gift { int general, gift, icon; };
static struct loyal_team { int group, team; char *name; struct loyal_gift *gifts[3]; } loyal_teams[16];
static struct loyal_gift loyal_gifts[16][3];
#pragma pack(pop)
static struct loyal_level loyal_levels[16];
static int loyal_level_count, loyal_team_count;
void putLoyalData(const struct loyal_level *level, const struct loyal_team *team)
{
    if (level == 0) { loyal_level_count = loyal_team_count = 0; return; }
    if (loyal_team_count == sizeof loyal_teams / sizeof loyal_teams[0]) return;
    loyal_levels[loyal_level_count++] = *level;
    loyal_teams[loyal_team_count] = *team;
    keep_texts(TEXTS(&loyal_teams[loyal_team_count].name));
    for (int i = 0; i < 3; i++)
        if (team->gifts[i] != 0) loyal_teams[loyal_team_count].gifts[i] = memcpy(&loyal_gifts[loyal_team_count][i], team->gifts[i], sizeof loyal_gifts[0][0]);
    loyal_team_count++;
}
void *getLoyalLevelData(int nID)
{
    for (int i = 0; i < loyal_level_count; i++) if (loyal_levels[i].id == nID) return &loyal_levels[i];
    return 0;
}
void *getLoyalTeamData(int nID)
{
    for (int i = 0; i < loyal_team_count; i++) if (loyal_teams[i].team == nID) return &loyal_teams[i];
    return 0;
}
int getLoyalLevelDataCount(void) { return loyal_level_count; }
int getLoyalDataCount(void) { return 0; }
int getLoyalTeamDataCount(void) { return loyal_team_count; }
/* The core's fate table (a hero's bonds by index and level): no row is loaded until a host puts one
 * with putFateData (not part of ClientDll); a card of 0 forgets them all. */
static struct { int card_id, index, level, fate_type; const char *name, *des, *effect; int need_cards[10], select_pets[10]; } fates[16];
static int fate_count;
void putFateData(int card, int index, int level, const char *name)
{
    if (card == 0) { fate_count = 0; return; }
    if (fate_count == sizeof fates / sizeof fates[0]) return;
    memset(&fates[fate_count], 0, sizeof fates[0]);
    fates[fate_count].card_id = card; fates[fate_count].index = index; fates[fate_count].level = level;
    fates[fate_count].name = strdup(name); fates[fate_count].des = ""; fates[fate_count].effect = "";
    fate_count++;
}
void *getFateData(int card_id, int index, int level)
{
    for (int i = 0; i < fate_count; i++) if (fates[i].card_id == card_id && fates[i].index == index && fates[i].level == level) return &fates[i];
    return 0;
}
void *getCardAttrData(int guid, int star) { return 0; }
int isFieldNeedLockAccelerate(int field_type) { return 0; }
/* The combat-power ranking's reward tiers (by type, 0 the top ten's ranks and 1 the power goals, and
 * value: up to six rewards): none until a host puts a reward at a time with putFightRankReward; a
 * negative type forgets them all. */
static struct fight_rank_reward { long long key; int count; struct player_reward rewards[6]; } fight_rank_rewards[32];
static int fight_rank_reward_count;
void putFightRankReward(int type, int value, const struct player_reward *reward)
{
    struct fight_rank_reward row = { KEY2(type, value) };
    struct fight_rank_reward *kept = keepRow(fight_rank_rewards, fight_rank_reward_count, type >= 0 ? &row : 0, key);
    if (kept != 0 && reward != 0 && kept->count < 6) kept->rewards[kept->count++] = *reward;
}
int getFightRankReward(int type, int value, void **rewards)
{
    struct fight_rank_reward *kept = findRow(fight_rank_rewards, fight_rank_reward_count, key, KEY2(type, value));
    for (int i = 0; kept != 0 && i < kept->count; i++) rewards[i] = &kept->rewards[i];
    return kept != 0;
}
int gmSetFightRandSeed(int client_id) { return 0; }
/* The pray-lots party's rank rewards (by kind, each a tier from one rank to another and its reward,
 * listed in the order put; one of the same kind and first rank replaces it) and its hit rewards (by
 * the number of hits): none until a host puts one with putPrayLotsRankData or putPrayLotsHitReward;
 * a negative kind, or a NULL reward, forgets them all. */
#pragma pack(push, 4)
struct pray_lots_rank_award { int rank_bgn, rank_end; unsigned char reward_type; int reward_id, reward_count; };
#pragma pack(pop)
static struct pray_lots_rank { long long key; int type; struct pray_lots_rank_award award; } pray_lots_ranks[32];
static struct pray_lots_hit { int hit; struct player_reward reward; } pray_lots_hits[16];
static int pray_lots_rank_count, pray_lots_hit_count;
void putPrayLotsRankData(int type, struct pray_lots_rank_award award)
{
    struct pray_lots_rank row = { KEY2(type, award.rank_bgn), type, award };
    putRow(pray_lots_ranks, pray_lots_rank_count, type >= 0 ? &row : 0, key);
}
int getPrayLotsRankData(int type, void **rewards)
{
    int n = 0;
    for (int i = 0; i < pray_lots_rank_count && n < 50; i++) if (pray_lots_ranks[i].type == type) rewards[n++] = &pray_lots_ranks[i].award;
    return n > 0;
}
void putPrayLotsHitReward(int hit, const struct player_reward *reward)
{
    struct pray_lots_hit row = { hit };
    if (reward != 0) row.reward = *reward;
    putRow(pray_lots_hits, pray_lots_hit_count, reward != 0 ? &row : 0, hit);
}
void *getPrayLotsHitReward(int hit_cnt)
{
    struct pray_lots_hit *kept = findRow(pray_lots_hits, pray_lots_hit_count, hit, hit_cnt);
    return kept != 0 ? &kept->reward : 0;
}
int loadMsgRecord(const char *filename) { return 0; }
int playMsgRecord(int client_id, int step) { return 0; }
int setBinaryFlag(int val) { return 0; }
/* The core's dice board squares of a round (their type, index, description, sign and rewards as the
 * host points at them), listed in the order put: none is loaded until a host puts one with
 * putTravelChinaItem (its description copied); one of the same round and index replaces it; NULL
 * forgets them all. */
#pragma pack(push, 4)
struct travel_china_item { int type, index; char *desc; int sign; void *rewards[10]; };
#pragma pack(pop)
static struct travel_china_square { long long key; struct travel_china_item item; } travel_china_squares[100];
static int travel_china_square_count;
void putTravelChinaItem(int round, const struct travel_china_item *item)
{
    struct travel_china_square row = { item != 0 ? KEY2(round, item->index) : 0 };
    if (item != 0) row.item = *item;
    struct travel_china_square *kept = putRow(travel_china_squares, travel_china_square_count, item != 0 ? &row : 0, key);
    if (kept != 0) keep_texts(TEXTS(&kept->item.desc));
}
int getTravelChinaItemsInfo(int round, void **items)
{
    int n = 0;
    for (int i = 0; i < travel_china_square_count; i++) if (travel_china_squares[i].key >> 32 == round) items[n++] = &travel_china_squares[i].item;
    return n;
}
/* The dice board's round record (the three-round prize's rewards, as the host points at them), which
 * the core learns from the server: none until a host puts it with putTravelChinaDataInfo; NULL forgets it. */
static struct travel_china_data_info { void *player_rewards[10]; } travel_china_data_info;
static int travel_china_data_info_set;
void putTravelChinaDataInfo(const struct travel_china_data_info *info)
{
    travel_china_data_info_set = info != 0;
    if (info != 0) travel_china_data_info = *info;
}
int getTravelChinaDataInfo(void **info)
{
    info[0] = travel_china_data_info_set ? &travel_china_data_info : 0;
    return travel_china_data_info_set;
}
/* The player's zero-profit flag and its end, which the core holds for the player: 0 unless a host
 * has put them as the global values "IDIPZeroProfitFlag" and "IDIPZeroProfitEndTime" (putGlobalVar). */
int getIDIPZeroProfitFlag(int client_id) { return (int)getGlobalVar("IDIPZeroProfitFlag"); }
int getIDIPZeroProfitEndTime(int client_id) { return (int)getGlobalVar("IDIPZeroProfitEndTime"); }
/* The core's lucky-day draws (by activity type: its flags, its step and its two lists of eight drop
 * ids) and their rewards (by activity type and drop id): none is loaded until a host puts one with
 * putSerialLuckActInfo or putLuckRewardInfo; a negative type, or a NULL reward, forgets them all. */
static struct luck_act { int act_type; unsigned char is_open, get_flag, cur_step; int drop_order[8], show_list[8]; } luck_acts[8];
static struct luck_reward { long long key; struct player_reward reward; } luck_rewards[64];
static int luck_act_count, luck_reward_count;
void putSerialLuckActInfo(int act_type, unsigned char is_open, unsigned char get_flag, unsigned char cur_step, const int *drop_order, const int *show_list)
{
    struct luck_act row = { act_type, is_open, get_flag, cur_step };
    if (act_type < 0) { luck_act_count = 0; return; }
    memcpy(row.drop_order, drop_order, sizeof row.drop_order);
    memcpy(row.show_list, show_list, sizeof row.show_list);
    putRow(luck_acts, luck_act_count, &row, act_type);
}
void putLuckRewardInfo(int act_type, int drop_id, const struct player_reward *reward)
{
    struct luck_reward row = { KEY2(act_type, drop_id) };
    if (reward != 0) row.reward = *reward;
    putRow(luck_rewards, luck_reward_count, reward != 0 ? &row : 0, key);
}
int getSerialLuckActInfo(int local_client_id, int act_type, unsigned char *is_open, unsigned char *get_flag, unsigned char *cur_step, int *drop_order, int *show_list)
{
    struct luck_act *kept = findRow(luck_acts, luck_act_count, act_type, act_type);
    if (kept == 0) return 0;
    *is_open = kept->is_open; *get_flag = kept->get_flag; *cur_step = kept->cur_step;
    memcpy(drop_order, kept->drop_order, sizeof kept->drop_order);
    memcpy(show_list, kept->show_list, sizeof kept->show_list);
    return 1;
}
void *getLuckRewardInfo(int local_client_id, int act_type, int drop_id)
{
    struct luck_reward *kept = findRow(luck_rewards, luck_reward_count, key, KEY2(act_type, drop_id));
    return kept != 0 ? &kept->reward : 0;
}
int getExpeditionMaxTotalStar(int local_client_id) { return 0; }
void getExpeditionRewardedStar(int local_client_id, int *stars) { }
int showExpeditionStarRewardByGuid(int guid, int *cost_star, void **rewards) { return 0; }
/* The player's arena record, which the core holds for the player: none until a host puts it with
 * putChallegeInfo (not part of ClientDll, as putGlobalVar), kept with a copy of its signature; NULL
 * forgets it. */
#pragma pack(push, 4)
struct challege_player { int rank, challege_remain_times, dailiy_grade_rewards[10], daily_grade; double next_challegable_time;
    long long vec_worship[10]; char *sign; long long worshiped_times; int rank_rewards[10], history_best_rank; };
#pragma pack(pop)
static struct challege_player challege_player;
static int challege_player_set;
void putChallegeInfo(const struct challege_player *player)
{
    challege_player_set = player != 0;
    if (player != 0) { challege_player = *player; if (player->sign != 0) challege_player.sign = strdup(player->sign); }
}
void *getChallegeInfo(void) { return challege_player_set ? &challege_player : 0; }
/* The combat-power ranking's tabs (by type, as EFightRankDialogType names them: its name and text):
 * none until a host puts one with putFightRankConfig (its texts copied); NULL forgets them all. */
struct fight_rank_config { char *type, *name, *info; };
static struct fight_rank_config fight_rank_configs[8];
static int fight_rank_config_count;
void *getFightRankConfig(const char *type)
{
    for (int i = 0; i < fight_rank_config_count; i++) if (fight_rank_configs[i].type != 0 && strcmp(fight_rank_configs[i].type, type) == 0) return &fight_rank_configs[i];
    return 0;
}
void putFightRankConfig(const struct fight_rank_config *row)
{
    struct fight_rank_config *kept = row != 0 && row->type != 0 ? getFightRankConfig(row->type) : 0;
    kept = kept != 0 ? memcpy(kept, row, sizeof *row) : addRow(fight_rank_configs, fight_rank_config_count, row);
    if (kept != 0) keep_texts(TEXTS(&kept->type, &kept->name, &kept->info));
}
void *getFortuneGiftData(int guid) { return 0; }
int getFortuneGiftDataIds(int *guids) { return 0; }
void *getSingleConsumeData(int guid) { return 0; }
int getSingleConsumeDataIds(int *guids) { return 0; }
void *getConsumeGiftData(int guid) { return 0; }
int getConsumeGiftDataIds(int *guids) { return 0; }
void *getDailyVipData(int guid) { return 0; }
int getDailyVipDataIds(int *guids) { return 0; }
/* The core's group-buy rows (by their label id: the row a purchase names), their rewards as the host
 * points at them: none is loaded until a host puts one with putGroupPurchaseData (its texts copied);
 * NULL forgets them all. */
#pragma pack(push, 4)
struct group_purchase { int group_id; char *icon, *title; int label_id, purchase_times, purchase_price, purchase_type;
    void *rewards[10]; int discount_numbers[10]; float discounts[10]; };
#pragma pack(pop)
static struct group_purchase group_purchases[16];
static int group_purchase_count;
void putGroupPurchaseData(const struct group_purchase *row)
{
    struct group_purchase *kept = putRow(group_purchases, group_purchase_count, row, label_id);
    if (kept != 0) keep_texts(TEXTS(&kept->icon, &kept->title));
}
int getGroupPurchaseDatas(void **datas) { return list_rows(group_purchases, group_purchase_count, sizeof group_purchases[0], datas); }
int getRedPacketRebateDatas(void **datas) { return 0; }
void *getDropRankRewardData(int guid) { return 0; }
int getDropRankRewardDataIds(int *guids) { return 0; }
/* The core's drop-ranking exchange items (by guid), each with the one reward its host puts with it
 * by putDropRankItem (the record's own reward pointers are not kept); NULL forgets them all. */
#pragma pack(push, 4)
struct drop_rank_item { int guid, activity_id, exchange_times, cost_id, cost_num; void *rewards[10]; };
#pragma pack(pop)
static struct drop_rank { struct drop_rank_item item; struct player_reward reward; } drop_ranks[16];
static int drop_rank_count;
void putDropRankItem(const struct drop_rank_item *item, const struct player_reward *reward)
{
    struct drop_rank row = { { 0 } };
    if (item != 0) row.item = *item;
    if (reward != 0) row.reward = *reward;
    struct drop_rank *kept = putRow(drop_ranks, drop_rank_count, item != 0 ? &row : 0, item.guid);
    if (kept == 0) return;
    memset(kept->item.rewards, 0, sizeof kept->item.rewards);
    if (reward != 0) kept->item.rewards[0] = &kept->reward;
}
void *getDropRankItem(int guid) { return findRow(drop_ranks, drop_rank_count, item.guid, guid); }
int getDropRankItemIds(int *guids) { return 0; }
/* The core's premium chest cost rows (by id): none until a host puts one with putSeniorChestCost;
 * NULL forgets them all. */
struct senior_chest_cost { int id, cost_type, cost_count, base_buy_count; };
static struct senior_chest_cost senior_chest_costs[16];
static int senior_chest_cost_count;
void putSeniorChestCost(const struct senior_chest_cost *cost) { putRow(senior_chest_costs, senior_chest_cost_count, cost, id); }
void *getSeniorChestCostData(int guid) { return findRow(senior_chest_costs, senior_chest_cost_count, id, guid); }
int getSeniorChestCostDataIds(int *guids) { return 0; }
void *getSeniorChestItem(int guid) { return 0; }
int getSeniorChestItemIds(int *guids) { return 0; }
int getTimeLimitDiscountDatas(void **datas) { return 0; }
/* The core's strengthen promotion rows (by id: their icons and the system they lead to): none is
 * loaded until a host puts one with putEnhancePromotion (its texts copied); NULL forgets them all. */
#pragma pack(push, 4)
struct enhance_promotion { int id; char *head_icon, *child_icon, *jump_sys; };
#pragma pack(pop)
static struct enhance_promotion enhance_promotions[8];
static int enhance_promotion_count;
void putEnhancePromotion(const struct enhance_promotion *row)
{
    struct enhance_promotion *kept = putRow(enhance_promotions, enhance_promotion_count, row, id);
    if (kept != 0) keep_texts(TEXTS(&kept->head_icon, &kept->child_icon, &kept->jump_sys));
}
int getEnhancePromotionDatas(void **datas) { return list_rows(enhance_promotions, enhance_promotion_count, sizeof enhance_promotions[0], datas); }
/* The share gift's rewards (by the gift's guid, its rewards as the host points at them): none is
 * loaded until a host puts one with putShareAGiftData; NULL forgets them all. */
#pragma pack(push, 4)
struct share_gift { int guid; void *rewards[10]; };
#pragma pack(pop)
static struct share_gift share_gifts[8];
static int share_gift_count;
void putShareAGiftData(const struct share_gift *gift) { putRow(share_gifts, share_gift_count, gift, guid); }
void *getShareAGiftData(int guid) { return findRow(share_gifts, share_gift_count, guid, guid); }
int getShareAGiftDataIds(int *guids) { return 0; }
void *getCompetitiveActivityItem(int guid, int actType) { return 0; }
int getCompetitiveActivityItemIds(int *guids, int actType) { return 0; }
void *getMonthCardItem(int guid) { return 0; }
int getMonthCardItemIds(int *guids) { return 0; }
void *getGatherItemTableData(int guid) { return 0; }
int getGatherItemTableDataIds(int *guids) { return 0; }
/* The core's daily discount tables: a day's offers (by the day: its texts, its normal and VIP offer)
 * and an offer (by its id, its rewards as the host points at them): none is loaded until a host puts
 * one with putDailyDiscountDayItem or putDailyDiscountDetailItem (texts copied); NULL forgets them all. */
#pragma pack(push, 4)
struct daily_discount_day { char *title, *desc; int day_index, normal_item_index, vip_item_index; };
struct daily_discount_detail { int item_id, buy_times, vip_level_condition, discount; float old_price; int old_money_type;
    float new_price; int new_money_type; void *rewards[10]; };
#pragma pack(pop)
static struct daily_discount_day daily_discount_days[8];
static struct daily_discount_detail daily_discount_details[16];
static int daily_discount_day_count, daily_discount_detail_count;
void putDailyDiscountDayItem(const struct daily_discount_day *day)
{
    struct daily_discount_day *kept = putRow(daily_discount_days, daily_discount_day_count, day, day_index);
    if (kept != 0) keep_texts(TEXTS(&kept->title, &kept->desc));
}
void putDailyDiscountDetailItem(const struct daily_discount_detail *item) { putRow(daily_discount_details, daily_discount_detail_count, item, item_id); }
void *getSDailyDiscountDayItem(int guid) { return findRow(daily_discount_days, daily_discount_day_count, day_index, guid); }
int getSDailyDiscountDayItemIds(int *guids)
{
    for (int i = 0; i < daily_discount_day_count; i++) guids[i] = daily_discount_days[i].day_index;
    return daily_discount_day_count;
}
void *getSDailyDiscountDetailItem(int guid) { return findRow(daily_discount_details, daily_discount_detail_count, item_id, guid); }
int getSDailyDiscountDetailItemIds(int *guids) { return 0; }
int getTimeGodCardDatas(void **datas) { return 0; }
int getCollectMasterDatas(void **datas) { return 0; }
/* The online-time rewards (by id: the seconds online they wait for, their rewards as the host points
 * at them), listed in the order put: none is loaded until a host puts one with putOnlineRewardData;
 * NULL forgets them all. */
#pragma pack(push, 4)
struct online_reward { int item_id, award_seconds; void *rewards[10]; };
#pragma pack(pop)
static struct online_reward online_rewards[16];
static int online_reward_count;
void putOnlineRewardData(const struct online_reward *row) { putRow(online_rewards, online_reward_count, row, item_id); }
void *getOnlineRewardData(int guid) { return findRow(online_rewards, online_reward_count, item_id, guid); }
int getOnlineRewardDataIds(int *guids)
{
    for (int i = 0; i < online_reward_count; i++) guids[i] = online_rewards[i].item_id;
    return online_reward_count;
}
/* The core's carnival and holiday carnival tables: their tasks (by id) and their point rewards (the
 * carnival's one, the holiday carnival's by index), the rewards as the host gives them: none is
 * loaded until a host puts one with putCarnivalItemData, putCarnivalConfigData,
 * putHolidayCarnivalItemData or putHolidayCarnivalConfigData (its texts copied); NULL forgets them all. */
#pragma pack(push, 4)
struct carnival_item { int main_type, second_type, complete_value; char *desc; int id; char *jump_sys, *main_icon, *main_title;
    int point; char *second_title; int show_progress, start_day; char *target_type; int target_value; void *rewards[10]; };
struct carnival_config { int max_point; char *title, *desc; void *rewards[10]; int check_points[10]; };
struct holiday_carnival_config { int max_point; char *title, *desc; int index; void *rewards[10]; int check_points[10]; };
#pragma pack(pop)
static struct carnival_item carnival_items[64], holiday_carnival_items[64];
static struct carnival_config carnival_config;
static struct holiday_carnival_config holiday_carnival_configs[8];
static int carnival_item_count, holiday_carnival_item_count, carnival_config_set, holiday_carnival_config_count;
static void keep_carnival_item(struct carnival_item *kept)
{
    if (kept != 0) keep_texts(TEXTS(&kept->desc, &kept->jump_sys, &kept->main_icon, &kept->main_title, &kept->second_title, &kept->target_type));
}
void putCarnivalItemData(const struct carnival_item *item) { keep_carnival_item(putRow(carnival_items, carnival_item_count, item, id)); }
void putHolidayCarnivalItemData(const struct carnival_item *item) { keep_carnival_item(putRow(holiday_carnival_items, holiday_carnival_item_count, item, id)); }
void putCarnivalConfigData(const struct carnival_config *config)
{
    carnival_config_set = config != 0;
    if (config == 0) return;
    carnival_config = *config;
    keep_texts(TEXTS(&carnival_config.title, &carnival_config.desc));
}
void putHolidayCarnivalConfigData(const struct holiday_carnival_config *config)
{
    struct holiday_carnival_config *kept = putRow(holiday_carnival_configs, holiday_carnival_config_count, config, index);
    if (kept != 0) keep_texts(TEXTS(&kept->title, &kept->desc));
}
int getCarnivalItemDatas(void **datas) { return list_rows(carnival_items, carnival_item_count, sizeof carnival_items[0], datas); }
int getCarnivalConfigData(void **datas) { return list_rows(&carnival_config, carnival_config_set, sizeof carnival_config, datas); }
int getHolidayCarnivalItemDatas(void **datas) { return list_rows(holiday_carnival_items, holiday_carnival_item_count, sizeof holiday_carnival_items[0], datas); }
int getHolidayCarnivalConfigData(void **datas) { return list_rows(holiday_carnival_configs, holiday_carnival_config_count, sizeof holiday_carnival_configs[0], datas); }
int getCheckLotteryLimitMax(int systype) { return 0; }
int getCheckLotteryLimitCurCnt(int local_client_id, int systype) { return 0; }
/* The core's pet table (by the pet's sid): none is loaded until a host puts a pet with putPetData;
 * NULL forgets them all. */
#pragma pack(push, 4)
struct pet_data { char *pet_name; int pet_sid; char *normal_icon; int be_human_awaken_rank; char *human_icon, *normal_atlas, *human_atlas;
    int quality, fragment_id; char *human_model_res, *normal_model_res; unsigned char pet_sex; int attribute_type; char *pet_desc;
    int pet_type, dec_monster_soul_num; char *pet_talk; };
#pragma pack(pop)
static struct pet_data pets[32];
static int pet_count;
void putPetData(const struct pet_data *pet)
{
    struct pet_data *kept = putRow(pets, pet_count, pet, pet_sid);
    if (kept != 0) keep_texts(TEXTS(&kept->pet_name, &kept->normal_icon, &kept->human_icon, &kept->normal_atlas, &kept->human_atlas,
        &kept->human_model_res, &kept->normal_model_res, &kept->pet_desc, &kept->pet_talk));
}
void *getSPetData(int pet_sid) { return findRow(pets, pet_count, pet_sid, pet_sid); }
/* The core's pet growth tables: a pet's star rows (the player level it needs, the fragments and the
 * costs to the next star) and awakening rows (their costs), by the pet's sid and its star or rank, and
 * the pet levels' experience: none is loaded until a host puts a row with putPetStarData,
 * putPetAwakenData or putPetExpData (not part of ClientDll); NULL forgets that table. */
#pragma pack(push, 4)
struct pet_star_data { int level_limit, next_need_frag_num; void *cost_items[10]; };
static struct pet_star { long long key; struct pet_star_data data; } pet_stars[32];
static struct pet_awaken { long long key; void *cost_items[10]; } pet_awakens[32];
#pragma pack(pop)
static struct pet_exp { int level; float next_exp; } pet_exps[64];
static int pet_star_count, pet_awaken_count, pet_exp_count;
void putPetStarData(int pet, int star, const struct pet_star_data *data)
{
    struct pet_star row = { KEY2(pet, star) };
    if (data != 0) row.data = *data;
    putRow(pet_stars, pet_star_count, data != 0 ? &row : 0, key);
}
void putPetAwakenData(int pet, int rank, void *const *cost_items)
{
    struct pet_awaken row = { KEY2(pet, rank) };
    if (cost_items != 0) memcpy(row.cost_items, cost_items, sizeof row.cost_items);
    putRow(pet_awakens, pet_awaken_count, cost_items != 0 ? &row : 0, key);
}
void putPetExpData(int level, const float *next_exp)
{
    struct pet_exp row = { level, next_exp != 0 ? *next_exp : 0 };
    putRow(pet_exps, pet_exp_count, next_exp != 0 ? &row : 0, level);
}
void *getSPetStarData(int pet_sid, int pet_star)
{
    struct pet_star *kept = findRow(pet_stars, pet_star_count, key, KEY2(pet_sid, pet_star));
    return kept != 0 ? &kept->data : 0;
}
void *getSPetAwakenData(int pet_sid, int pet_awaken_rank)
{
    struct pet_awaken *kept = findRow(pet_awakens, pet_awaken_count, key, KEY2(pet_sid, pet_awaken_rank));
    return kept != 0 ? kept->cost_items : 0;
}
void *getSPetExpData(int pet_level)
{
    struct pet_exp *kept = findRow(pet_exps, pet_exp_count, level, pet_level);
    return kept != 0 ? &kept->next_exp : 0;
}
int getGamePetMainPropIndexes(int local_client_id, int pet_pid, int *prop_indexes) { return 0; }
int getGamePetAllPropsByParam(int local_client_id, int pet_pid, int pet_level, int pet_star, int pet_awaken_rank, int *prop_indexes, double *prop_values) { return 0; }
int getGamePetSimplePropByParam(int local_client_id, int pet_pid, int pet_level, int pet_star, int pet_awaken_rank, int prop_index, double *prop_value) { return 0; }
int getPetZhanLi(int local_client_id, int pet_pid) { return 0; }
/* The pets bound to the player's cards (by the card: its three slots, 0 an empty one), which the core
 * learns from the server: none until a host puts a card's with putCardCombinePets (not part of
 * ClientDll); a card of 0 forgets them all. getPetCombineCardId finds a pet's card. */
static struct card_pets { int card, pets[3]; } card_pets[32];
static int card_pets_count;
void putCardCombinePets(int card, const int *pets)
{
    struct card_pets row = { card };
    if (card != 0) memcpy(row.pets, pets, sizeof row.pets);
    putRow(card_pets, card_pets_count, card != 0 ? &row : 0, card);
}
int getPetCombineCardId(int local_client_id, int pet_pid, int *card_sid)
{
    for (int i = 0; i < card_pets_count; i++)
        for (int slot = 0; slot < 3; slot++) if (pet_pid > 0 && card_pets[i].pets[slot] == pet_pid) *card_sid = card_pets[i].card;
    return 0;
}
int getCardCombinePets(int local_client_id, int card_pid, int *combine_pets)
{
    struct card_pets *kept = findRow(card_pets, card_pets_count, card, card_pid);
    if (kept == 0) return 0;
    memcpy(combine_pets, kept->pets, sizeof kept->pets);
    return 3;
}
int getPetFateDatas(int local_client_id, int pet_sid, void **fate_datas) { return 0; }
/* A pet's most level, star and awakening rank: one past the highest row of the pet growth tables (putPetExpData, putPetStarData, putPetAwakenData). */
void getPetMaxInfo(int local_client_id, int pet_sid, int *pet_level_max, int *pet_star_max, int *pet_awaken_rank_max)
{
    for (int i = 0; i < pet_exp_count; i++) if (pet_exps[i].level >= *pet_level_max) *pet_level_max = pet_exps[i].level + 1;
    for (int i = 0; i < pet_star_count; i++) if (pet_stars[i].key >> 32 == pet_sid && (int)pet_stars[i].key >= *pet_star_max) *pet_star_max = (int)pet_stars[i].key + 1;
    for (int i = 0; i < pet_awaken_count; i++) if (pet_awakens[i].key >> 32 == pet_sid && (int)pet_awakens[i].key >= *pet_awaken_rank_max) *pet_awaken_rank_max = (int)pet_awakens[i].key + 1;
}
int getAllPetFragIds(int local_client_id, int *frag_ids) { return 0; }
CALLBACK(setHandleException)
CALLBACK(setGetTimeAgent)
CALLBACK(setReadFileAgent)
CALLBACK(setSendGameMessage)
CALLBACK(setSendGameMessageByLocalClientID)
CALLBACK(setGameOutputLog)
CALLBACK(set_adjustTime)
CALLBACK(set_handleConnectOK)
CALLBACK(set_handleReconnectOK)
CALLBACK(set_handleClientClose)
CALLBACK(set_handleNativeSaves)
CALLBACK(set_handleProtocolResponse)
CALLBACK(set_handleHintMessage)
CALLBACK(set_handlePlayerInit)
CALLBACK(set_handlePlayerLogin)
CALLBACK(set_handleUserData)
CALLBACK(set_handleCreatePlayer)
CALLBACK(set_handleRefreshPlayer)
CALLBACK(set_handleChatMessage)
CALLBACK(set_handlePlayerBaseInfo)
CALLBACK(set_handleWorldShowItem)
CALLBACK(set_handleWorldShowCard)
CALLBACK(set_handleCreateScene)
CALLBACK(set_handleResetDailyCounter)
CALLBACK(set_handleEnterScene)
CALLBACK(set_handleLeaveScene)
CALLBACK(set_handleCreateField)
CALLBACK(set_handleEnterField)
CALLBACK(set_handleCamera)
CALLBACK(set_handleFieldOK)
CALLBACK(set_handleCloseFieldBegin)
CALLBACK(set_handleLeaveField)
CALLBACK(set_handleBackground)
CALLBACK(set_handleRoundBegin)
CALLBACK(set_handleAddRoundUnit)
CALLBACK(set_handleRefreshRoundUnit)
CALLBACK(set_handlePrepareSkillOK)
CALLBACK(set_handleFinishSelectSkill)
CALLBACK(set_handleRoundActionOK)
CALLBACK(set_handleCastOK)
CALLBACK(set_handleCastTeamSkill)
CALLBACK(set_handleTeamSkillEnd)
CALLBACK(set_showAttackBegin)
CALLBACK(set_showAttack)
CALLBACK(set_handleUnitAttackEnd)
CALLBACK(set_showAttackBack)
CALLBACK(set_showAttackEnd)
CALLBACK(set_showAttackerEnd)
CALLBACK(set_handleAddState)
CALLBACK(set_handleRemoveState)
CALLBACK(set_handleStateRoundChange)
CALLBACK(set_showStateDamage)
CALLBACK(set_handleAddUnit)
CALLBACK(set_handleDelUnit)
CALLBACK(set_handleUnitRevive)
CALLBACK(set_handleUnitDead)
CALLBACK(set_handleAutoFight)
CALLBACK(set_handleUnitPropChange)
CALLBACK(set_handleUnitDisplayState)
CALLBACK(set_handleFightPoint)
CALLBACK(set_handleUnitSkillInit)
CALLBACK(set_handleUnitSkillBegin)
CALLBACK(set_handleTeamSkillInit)
CALLBACK(set_handleLearnTeamSkill)
CALLBACK(set_handleEquipTeamSkill)
CALLBACK(set_handleCoolDown)
CALLBACK(set_handleUnitBegin)
CALLBACK(set_handleRefreshNextRoundUnit)
CALLBACK(set_handleFieldResults)
CALLBACK(set_handlePvpSerialResult)
CALLBACK(set_handleSkillLevelUp)
CALLBACK(set_handleSkillOpen)
CALLBACK(set_handleGetSkillPoint)
CALLBACK(set_handleAddCard)
CALLBACK(set_handleFateActive)
CALLBACK(set_handleChangeGeneralState)
CALLBACK(set_handleDelCard)
CALLBACK(set_handleResetGeneralState)
CALLBACK(set_handleEquipCard)
CALLBACK(set_handleUnequipCard)
CALLBACK(set_handleAddRuneInst)
CALLBACK(set_handleAddShowRuneInst)
CALLBACK(set_handleAddShowRuneProp)
CALLBACK(set_handleEquipRuneInst)
CALLBACK(set_handleEquipAutoRuneInst)
CALLBACK(set_handleUnequipRuneInst)
CALLBACK(set_handleDelRuneInst)
CALLBACK(set_handleRunePropAdd)
CALLBACK(set_handleRuneExpChange)
CALLBACK(set_handleSellRuneInst)
CALLBACK(set_handleRuneStrengthen)
CALLBACK(set_handleRuneStarUp)
CALLBACK(set_handleCloseSystemArray)
CALLBACK(set_handleIDIPForbidden)
CALLBACK(set_handleRuneExplode)
CALLBACK(set_handleRuneRecast)
CALLBACK(set_handleRuneRecastSelect)
CALLBACK(set_handleRuneMerge)
CALLBACK(set_handleRuneNewMerge)
CALLBACK(set_handleRuneNewMerges)
CALLBACK(set_handleFuwenSlotsLimit)
CALLBACK(set_handleSellFashion)
CALLBACK(set_handleDeleteFashion)
CALLBACK(set_handleAddFashion)
CALLBACK(set_handleBaptizeRefineFashion)
CALLBACK(set_handleBaptizeRefineWings)
CALLBACK(set_handleFuseWingsArray)
CALLBACK(set_handleFuseFashionArray)
CALLBACK(set_handleBuyFashion)
CALLBACK(set_handleBeginAcceptPlayerFashion)
CALLBACK(set_handleBeginAcceptPlayerWings)
CALLBACK(set_handleBeginAcceptPlayerWingsArray)
CALLBACK(set_handleAddWingsArray)
CALLBACK(set_handleBuyWingsArray)
CALLBACK(set_handleBeginAcceptPlayerFashionArray)
CALLBACK(set_handleBeginAcceptPlayerFashionSucArray)
CALLBACK(set_handleBeginAcceptPlayerFashionFaileArray)
CALLBACK(set_handleBeginAcceptPlayerWarSoul)
CALLBACK(set_handleSetPlayerWarSoulAttri)
CALLBACK(set_handleAddFashionArray)
CALLBACK(set_handleCommonMessage)
CALLBACK(set_handlePlayerGodCardActDataBegin)
CALLBACK(set_handlePlayerGodActScore)
CALLBACK(set_handleGodCardActTopList)
CALLBACK(set_handlePlayerGodCardActData)
CALLBACK(set_handleFashionProps)
CALLBACK(set_handleFashionPropsAddAllSkill)
CALLBACK(set_handleFuseFashion)
CALLBACK(set_handleFashionPropsAddEffectAttris)
CALLBACK(set_handleFashionPropsAddOneSkill)
CALLBACK(set_handleFashionPropsLeaderEffectAttri)
CALLBACK(set_handleEquipFashion)
CALLBACK(set_handleUnequipFashion)
CALLBACK(set_handleFuseAppearaceStone)
CALLBACK(set_handleLockList)
CALLBACK(set_handleSetFashionColor)
CALLBACK(set_handleAntiData)
CALLBACK(set_handleFuseWings)
CALLBACK(set_handleAddWings)
CALLBACK(set_handleDelWings)
CALLBACK(set_handleSellWings)
CALLBACK(set_handleEquipWings)
CALLBACK(set_handleRemoveEquipWings)
CALLBACK(set_handleDragEquipApperance)
CALLBACK(set_handleCloseSystem)
CALLBACK(set_handleOpenSystem)
CALLBACK(set_handleSetWarSoulState)
CALLBACK(set_handleActiveWarSoulSuc)
CALLBACK(set_handleAllWarSoulStateClose)
CALLBACK(set_handleAllWarSoulState)
CALLBACK(set_handleSetOneWarSoul)
CALLBACK(set_handleSetOneWarSoulState)
CALLBACK(set_handleResonanceWarSoul)
CALLBACK(set_handleAddItem)
CALLBACK(set_handleChangeItem)
CALLBACK(set_handleDelItem)
CALLBACK(set_handleUpdatePFieldID)
CALLBACK(set_handleEquipItem)
CALLBACK(set_handleUnequipItem)
CALLBACK(set_handleEquipAllItems)
CALLBACK(set_handleCardLevelUp)
CALLBACK(set_handleCardExpChange)
CALLBACK(set_handleCardStar)
CALLBACK(set_handleCardActiveOk)
CALLBACK(set_handleCardOfficialRankUp)
CALLBACK(set_handleDialog)
CALLBACK(set_handleChangeCardFragment)
CALLBACK(set_handleUseItem)
CALLBACK(set_handleSellItem)
CALLBACK(set_handleBuyItem)
CALLBACK(set_handleSellArtwareItem)
CALLBACK(set_handleSynthEquip)
CALLBACK(set_handleMultilevelSynthEquip)
CALLBACK(set_handleFieldProgress)
CALLBACK(set_handleRandomName)
CALLBACK(set_handleAddQuest)
CALLBACK(set_handleQuestCount)
CALLBACK(set_handleQuestState)
CALLBACK(set_handleFinishQuest)
CALLBACK(set_handleBuyWarSoulSuccess)
CALLBACK(set_handleBuyCustomColorSuccess)
CALLBACK(set_handleRemoveQuest)
CALLBACK(set_handleAchievement)
CALLBACK(set_handleBranch)
CALLBACK(set_handleSetShowAppearace)
CALLBACK(set_handleAppearaceTicketChange)
CALLBACK(set_handleSkipLogin)
CALLBACK(set_handleMoneyChange)
CALLBACK(set_handleArriveAccount)
CALLBACK(set_handleVipChange)
CALLBACK(set_handleSignIn)
CALLBACK(set_handleBuyRechargeItemOk)
CALLBACK(set_handleCoinChange)
CALLBACK(set_handlePetSoulNumChange)
CALLBACK(set_handleSoulChange)
CALLBACK(set_handleTreasureCoinChange)
CALLBACK(set_handleMineUpdateFood)
CALLBACK(set_handleCreditChange)
CALLBACK(set_handleHunShiChange)
CALLBACK(set_handleRiskCoinChange)
CALLBACK(set_handlePvpCoinChange)
CALLBACK(set_handleFamilyPrayCoinChange)
CALLBACK(set_handleFamilyCoinChange)
CALLBACK(set_handleActPointChange)
CALLBACK(set_handleInspectCoinChange)
CALLBACK(set_handleInspectSeniorCoinChange)
CALLBACK(set_handleLotteryTicketChange)
CALLBACK(set_handlePlayerExpChange)
CALLBACK(set_handlePlayerLevelUp)
CALLBACK(set_handlePlayerStarUp)
CALLBACK(set_handlePlayerFieldScoreChange)
CALLBACK(set_handleMopUpNodeEnd)
CALLBACK(set_handlePlayPoint)
CALLBACK(set_handleUpdateBuyPlayPointTime)
CALLBACK(set_handleUpdateBuySkillPointTime)
CALLBACK(set_handleCardExpPool)
CALLBACK(set_handleGetSceneChestReward)
CALLBACK(set_handleAutoGetFightReward)
CALLBACK(set_handleNewMail)
CALLBACK(set_handleModMailState)
CALLBACK(set_handleDelMail)
CALLBACK(set_handleGetMailAccessoryOK)
CALLBACK(set_handleEnterShop)
CALLBACK(set_handleShopItemsRefreshed)
CALLBACK(set_handleLotteryResult)
CALLBACK(set_handleLotteryMustData)
CALLBACK(set_handleLotteryActivitySoulBoxData)
CALLBACK(set_handleSendTreasureChestInfo)
CALLBACK(set_handleOpenTreasureChest)
CALLBACK(set_handleTreasureKeyChange)
CALLBACK(set_handleTreasureSysInfo)
CALLBACK(set_handleSendLectureSysInfo)
CALLBACK(set_handleSettleFightResult)
CALLBACK(set_handleSendRolePlatformInfo)
CALLBACK(set_handlePracticedSysInfo)
CALLBACK(set_handleUnlcokPlatform)
CALLBACK(set_handleSettlePractice)
CALLBACK(set_handleSetCard)
CALLBACK(set_handleCarnivalItemStatus)
CALLBACK(set_handleCarnivalGlobaleStatus)
CALLBACK(set_handleBeginMondayWelfareStatus)
CALLBACK(set_handleSingleMondayWelfareStatus)
CALLBACK(set_handleEndMondayWelfareStatus)
CALLBACK(set_handleSendMondayWelfareSingleStatus)
CALLBACK(set_handleAddSmartName)
CALLBACK(set_handleRemoveSmartName)
CALLBACK(set_handleChangeActiveState)
CALLBACK(set_handleEuipSmartName)
CALLBACK(set_handleBeginVipWelfareDataStatus)
CALLBACK(set_handleVipWelfareDataStatus)
CALLBACK(set_handleEndVipWelfareDataStatus)
CALLBACK(set_handleBeginVipShopDataStatus)
CALLBACK(set_handleVipShopDataStatus)
CALLBACK(set_handleEndVipShopDataStatus)
CALLBACK(set_handleSendVipWelfareSingleStatus)
CALLBACK(set_handleSendVipShopSingleStatus)
CALLBACK(set_handleBeginOnlineRewardStatus)
CALLBACK(set_handleOnlineRewardStatus)
CALLBACK(set_handleEndOnlineRewardStatus)
CALLBACK(set_handleSingleOnlineRewardStatus)
CALLBACK(set_handleHoildayCarnivalItemStatus)
CALLBACK(set_handleHoildayCarnivalGlobaleStatus)
CALLBACK(set_handleHoildayCarnGlobalRewardStatus)
CALLBACK(set_handleDailyDiscountTotalStatus)
CALLBACK(set_handleBuyDailyDiscountItem)
CALLBACK(set_receieveMessageFormServer)
CALLBACK(set_receieveConfigFileFormServer)
CALLBACK(set_handleConsumeTotalStatus)
CALLBACK(set_handleConsumeItemStatus)
CALLBACK(set_handleGetActivityReward)
CALLBACK(set_handleMonthCardSysInfo)
CALLBACK(set_handleMonthCardInfo)
CALLBACK(set_handleGatherCardStatus)
CALLBACK(set_handleGatherCardReward)
CALLBACK(set_handleTimeLimitedLoginStatus)
CALLBACK(set_handleTimeLimitedLoginReward)
CALLBACK(set_handleFightRankStatus)
CALLBACK(set_handleFightRankReward)
CALLBACK(set_handleChallegeEverydayStatus)
CALLBACK(set_handleChallegeEverydayReward)
CALLBACK(set_handleRewards)
CALLBACK(set_handleSearchFriendsResult)
CALLBACK(set_handleSearchFriendResult)
CALLBACK(set_handleSearchFriendItem)
CALLBACK(set_handleAddApplyInfo)
CALLBACK(set_handleDelApplyInfo)
CALLBACK(set_handleDelAllApplyInfo)
CALLBACK(set_handleAddFriendInfo)
CALLBACK(set_handleDelFriendInfo)
CALLBACK(set_handleUpdateFriendInfo)
CALLBACK(set_handleUpdateRecentContacts)
CALLBACK(set_handleUpdateQQFriends)
CALLBACK(set_handleGeneralUpdateInfo)
CALLBACK(set_handleGeneralRst)
CALLBACK(set_handleGeneralAutoRst)
CALLBACK(set_handleRefreshGeneral)
CALLBACK(set_handleRefreshSouth)
CALLBACK(set_handleRefreshFarm)
CALLBACK(set_handleRefreshSeedInfo)
CALLBACK(set_handleUpdatePreventionInfo)
CALLBACK(set_handleReceievePower)
CALLBACK(set_handleFriendSysResetDaily)
CALLBACK(set_handleSendFriendPower)
CALLBACK(set_handleSendAllFriendsPower)
CALLBACK(set_handleReceieveAllPower)
CALLBACK(set_handleUpdateFriendPower)
CALLBACK(set_handleSearchMinersRsp)
CALLBACK(set_handleUpdateMiningRsp)
CALLBACK(set_handleMineRobTargetFreshRsp)
CALLBACK(set_handleMineBeginMiningRsp)
CALLBACK(set_handleMineRobPlayerResult)
CALLBACK(set_handleMineGetRobLogsRsp)
CALLBACK(set_handleMinePlayerMiningReward)
CALLBACK(set_handleMineMinerLottoryRsp)
CALLBACK(set_handleMinePlayerRobed)
CALLBACK(set_handleMineBeginRobRsp)
CALLBACK(set_handleMineRevengeRsp)
CALLBACK(set_handleMineLockTargetRsp)
CALLBACK(set_handleChallegeInfo)
CALLBACK(set_handleChallegeLogs)
CALLBACK(set_handleChallegeSort)
CALLBACK(set_handleChallegeHistoryRank)
CALLBACK(set_handleChallegeTop)
CALLBACK(set_challegeCoolDownChange)
CALLBACK(set_challegeCountChange)
CALLBACK(set_challegeAchievedAward)
CALLBACK(set_handleChallegeInit)
CALLBACK(set_handleTrueCoinReward)
CALLBACK(set_handleDivinationReward)
CALLBACK(set_handleExpeditionSelectInfo)
CALLBACK(set_handleExpedtionNode)
CALLBACK(set_handleResetExpedition)
CALLBACK(set_handleFinishCreateExpedition)
CALLBACK(set_handleExpeditionAddHpEnd)
CALLBACK(set_handleExpeditionReviveCard)
CALLBACK(set_handleExpeditionRoundReward)
CALLBACK(set_handleExpeditionStarReward)
CALLBACK(set_handleSceneGroup)
CALLBACK(set_handleSetNodeOwner)
CALLBACK(set_handleSetNodeTimer)
CALLBACK(set_handleDailyCount)
CALLBACK(set_handleDailyExtendCount)
CALLBACK(set_handleDianFengScore)
CALLBACK(set_handleFightCooldown)
CALLBACK(set_handleUseGiftBox)
CALLBACK(set_handleExpReward)
CALLBACK(set_handleExpRefresh)
CALLBACK(set_handleUseRuneBox)
CALLBACK(set_handleDailyUpdateProp)
CALLBACK(set_handleStrikeGuide)
CALLBACK(set_handleChangeHeadIcon)
CALLBACK(set_handlePlayerRenameRsp)
CALLBACK(set_handleBillBoardTop)
CALLBACK(set_handlePvpSortInfo)
CALLBACK(set_handleSetBillBoardSort)
CALLBACK(set_handlePlayerSortChange)
CALLBACK(set_handleSignActReward)
CALLBACK(set_handleRefreshLuckActivity)
CALLBACK(set_handleLuckActivityReward)
CALLBACK(set_handleSetLuckActivityOpenFlag)
CALLBACK(set_handlePlayerFirstChargeAward)
CALLBACK(set_handlePlayerFirstChargeData)
CALLBACK(set_handlePlayerGodCardActStateClose)
CALLBACK(set_handlePlayerLargeChargeAward)
CALLBACK(set_handlePlayerChargeTotalItems)
CALLBACK(set_handlePlayerDropDoubleState)
CALLBACK(set_handleActPointReward)
CALLBACK(set_handleRefreshArenaList)
CALLBACK(set_handleShowPvpPickList)
CALLBACK(set_handleReportPvpCampScore)
CALLBACK(set_handleGetPvpAiInfo)
CALLBACK(set_handleShowPvpAiInfo)
CALLBACK(set_handleRivalLeave)
CALLBACK(set_handleInitArenaSuccess)
CALLBACK(set_handleStartPvp)
CALLBACK(set_handleChangeAiState)
CALLBACK(set_handleShowPvpListRewardScore)
CALLBACK(set_handleShowPvpFightRewardScore)
CALLBACK(set_handleTimeOutAttackAi)
CALLBACK(set_handleShowFormationReady)
CALLBACK(set_handleSetPvpRebornTime)
CALLBACK(set_handleClearPvpDead)
CALLBACK(set_handleEnterPvpPick)
CALLBACK(set_handlePickEndTime)
CALLBACK(set_handleEnterFormation)
CALLBACK(set_handleReportPvpMatch)
CALLBACK(set_handleSuccessMatchPvp)
CALLBACK(set_handleFailedMatch)
CALLBACK(set_handleRivalReady)
CALLBACK(set_handleShowPvpBoardList)
CALLBACK(set_handlePvpExReward)
CALLBACK(set_handleReportPvpRollRecord)
CALLBACK(set_handleUpdatePvpApplyList)
CALLBACK(set_handleUpdatePvpReceiveList)
CALLBACK(set_handleResetApplyPvpSetting)
CALLBACK(set_handleWorldBroadCast)
CALLBACK(set_handleLinkMessage)
CALLBACK(set_handleFamilyCreateRsp)
CALLBACK(set_handleFamilyJoinRsp)
CALLBACK(set_handleFamilyRndJoinRsp)
CALLBACK(set_handleFamilyAcceptJoinRsp)
CALLBACK(set_handleFamilyRejectJoinRsp)
CALLBACK(set_handleFamilyLeaveRsp)
CALLBACK(set_handleFamilyMemberRankAppointRsp)
CALLBACK(set_handleBrowseFamiliesRsp)
CALLBACK(set_handleSearchFamilyRsp)
CALLBACK(set_handleFamilyBrowseJoinAppliesRsp)
CALLBACK(set_handleFamilyStartPrayRsp)
CALLBACK(set_handleFamilyLevUpRsp)
CALLBACK(set_handleFamilyBrowseLogRsp)
CALLBACK(set_handleFamilyQuerySalaryRsp)
CALLBACK(set_handleFamilyEnterPrayRsp)
CALLBACK(set_handleFamilyInitPrayRsp)
CALLBACK(set_handleFamilyPrayActive)
CALLBACK(set_handleFamilyActiveOrder)
CALLBACK(set_handleFamilyPrayAwardRsp)
CALLBACK(set_handleFamilyPlayerActiveSet)
CALLBACK(set_handleFamilyPrayLog)
CALLBACK(set_handleFamilyBrowseMembersRsp)
CALLBACK(set_handleFamilyLeaderChangeRsp)
CALLBACK(set_handleFreshFamily)
CALLBACK(set_handleFamilyInviteJoinRequest)
CALLBACK(set_handleFamilyAcceptInviteRsp)
CALLBACK(set_handleFamilyPlayerInfoRsp)
CALLBACK(set_handleFamilyFamilyInfoRsp)
CALLBACK(set_handleFamilyMyAppliesRsp)
CALLBACK(set_handleFamilyRetireRsp)
CALLBACK(set_handleFamilySetNoticeRsp)
CALLBACK(set_handleFamilySetNameRsp)
CALLBACK(set_handleFamilyActiveData)
CALLBACK(set_handleFamilyDonateRsp)
CALLBACK(set_handleFamilyInviteJoinRsp)
CALLBACK(set_handleFamilyObtainSalaryRsp)
CALLBACK(set_handleFamilySetIconRsp)
CALLBACK(set_handleFamilyDismissMembersRsp)
/* The core's rank caps: how many members of a rank (by the family's level) there may be: none until a
 * host puts one with putFamilyRankMemberNum; a negative level forgets them all. */
static struct family_rank_cap { long long key; int num; } family_rank_caps[64];
static int family_rank_cap_count;
void putFamilyRankMemberNum(int lev, int rank, int num)
{
    struct family_rank_cap row = { KEY2(lev, rank), num };
    putRow(family_rank_caps, family_rank_cap_count, lev >= 0 ? &row : 0, key);
}
int getFamilyRankMemberNum(int local_client_id, int family_lev, int rank)
{
    struct family_rank_cap *kept = findRow(family_rank_caps, family_rank_cap_count, key, KEY2(family_lev, rank));
    return kept != 0 ? kept->num : 0;
}
int getFamilyMaxMemberNum(int local_client_id, int family_lev)
{
    struct family_table_cell *kept = findRow(family_table_cells, family_table_cell_count, lev, family_lev);
    return kept != 0 ? kept->max_members : 0;
}
CALLBACK(set_handleFamilyEnterActive)
CALLBACK(set_handleFamilyLeaveActive)
CALLBACK(set_handleFamilyChestReward)
CALLBACK(set_handleFamilyFreshChests)
CALLBACK(set_handleFamilyBlessPlayerInfo)
CALLBACK(set_handleFamilyStartBless)
CALLBACK(set_handleRobberInfo)
CALLBACK(set_handleRobberDetails)
CALLBACK(set_handleReqFightRobber)
CALLBACK(set_handleDonateChest)
CALLBACK(set_handleDonateChestInfo)
CALLBACK(set_handleLocatePlayerGotoInfo)
CALLBACK(set_handleLocatePlayerSync)
CALLBACK(set_handleLocateFreshNearbyRsp)
CALLBACK(set_handleLocatePlayerGotoRsp)
CALLBACK(set_handleTeamJoinRsp)
CALLBACK(set_handleTeamCreateRsp)
CALLBACK(set_handleTeamInviteRsp)
CALLBACK(set_handleTeamAcceptInviteRsp)
CALLBACK(set_handleTeamRejectApplierRsp)
CALLBACK(set_handleTeamKicked)
CALLBACK(set_handleTeamKickPartnerRsp)
CALLBACK(set_handleTeamAutoMatchRsp)
CALLBACK(set_handleTeamLeaveRsp)
CALLBACK(set_handleTeamChangeLeaderRsp)
CALLBACK(set_handleTeamInvitePartner)
CALLBACK(set_handleTeamJoinAcceptRsp)
CALLBACK(set_handleTeamInitReadyCheckRsp)
CALLBACK(set_handleTeamFreshMatchInfoRsp)
CALLBACK(set_handleTeamBroadcastInviteRsp)
CALLBACK(set_handleTeamClearAppliesRsp)
CALLBACK(set_handleTeamBrowseTeamsRsp)
CALLBACK(set_handleTeamTeamInfo)
CALLBACK(set_handleTeamShowReadyCheck)
CALLBACK(set_handleTeamReadyUpdate)
CALLBACK(set_handleTeamAppliersRsp)
CALLBACK(set_handleTeamMsg)
CALLBACK(set_handleSlotResult)
CALLBACK(set_handleRewardSlot)
CALLBACK(set_handleGeneralStoryOpenChest)
CALLBACK(set_handleDungeonMsg)
CALLBACK(set_handleDungeonShowLotteryRsp)
CALLBACK(set_handleDungeonLotteryRsp)
CALLBACK(set_handleDungeonReward)
CALLBACK(set_handlePersonalMsg)
CALLBACK(set_handlePingRsp)
CALLBACK(set_handleSeniorChestData)
CALLBACK(set_handleSeniorChestRequest)
CALLBACK(set_handleDoubleDropActivityData)
CALLBACK(set_handleBuyTravelChinaTimes)
CALLBACK(set_handleChooseTravelChinaRewards)
CALLBACK(set_handleRollTravelChinaDice)
CALLBACK(set_handlePetDecompose)
CALLBACK(set_handleAddPet)
CALLBACK(set_handlePetExpChange)
CALLBACK(set_handlePetLevelUp)
CALLBACK(set_handlePetStarUp)
CALLBACK(set_handlePetAwakenRankUp)
CALLBACK(set_handleDelPet)
CALLBACK(set_handlePetCombineCard)
CALLBACK(set_handlePetUncombineCard)
CALLBACK(set_handleActivePet)
CALLBACK(set_handlePetRename)
CALLBACK(set_handleWishingTreeInfo)
CALLBACK(set_handleWishingTreeBrowseLogs)
CALLBACK(set_handleDoWishingTree)
CALLBACK(set_handleDoWishingTreeRewards)
CALLBACK(set_handleReqPlayerWishingStat)
/* The core's equipment tables (an equipment's config, its strengthen row by level, its awaken row
 * by star): none is loaded until a host puts an equipment's rows with putEquipConf (not part of
 * ClientDll, as putEquipItem), kept with copies of its texts; an equipment of 0 forgets them all. */
#pragma pack(push, 4)
struct equip_conf { char *icon_awaken, *name_awaken, *icon, *name; unsigned char star; int strengthen_flag, exp_item_effect, show_getpath_sid; };
struct equip_strengthen { int display_qual, display_level, exp, break_mark, display_level_toplimit, leader_level_limit; unsigned char card_level_limit; void *costs[10]; };
struct equip_awaken { long long drop_money_cost; unsigned char card_level_limit; int display_star; void *costs[10]; };
#pragma pack(pop)
static struct { int equip, level, star; struct equip_conf conf; struct equip_strengthen strengthen; struct equip_awaken awaken; } equip_confs[32];
static int equip_conf_count;
void putEquipConf(int equip, unsigned char level, unsigned char star, const struct equip_conf *conf,
    const struct equip_strengthen *strengthen, const struct equip_awaken *awaken)
{
    if (equip == 0) { equip_conf_count = 0; return; }
    if (equip_conf_count == sizeof equip_confs / sizeof equip_confs[0]) return;
    equip_confs[equip_conf_count].equip = equip; equip_confs[equip_conf_count].level = level; equip_confs[equip_conf_count].star = star;
    equip_confs[equip_conf_count].conf = *conf; equip_confs[equip_conf_count].strengthen = *strengthen; equip_confs[equip_conf_count].awaken = *awaken;
    char **texts[] = { &equip_confs[equip_conf_count].conf.icon_awaken, &equip_confs[equip_conf_count].conf.name_awaken,
        &equip_confs[equip_conf_count].conf.icon, &equip_confs[equip_conf_count].conf.name };
    for (int i = 0; i < 4; i++) *texts[i] = strdup(*texts[i] != 0 ? *texts[i] : "");
    equip_conf_count++;
}
void *getSEquipConf(int equip_id)
{
    for (int i = 0; i < equip_conf_count; i++) if (equip_confs[i].equip == equip_id) return &equip_confs[i].conf;
    return 0;
}
void *getSEquipStrengthen(int strengthen_id, int level) { return 0; }
void *getSEquipAwaken(int awaken_id, int star) { return 0; }
void *getSEquipStrengthenByID(int equip_id, int level)
{
    for (int i = 0; i < equip_conf_count; i++) if (equip_confs[i].equip == equip_id && equip_confs[i].level == level) return &equip_confs[i].strengthen;
    return 0;
}
void *getSEquipStrengthenBreakByID(int equip_id, int level) { return 0; }
void *getSEquipAwakenByID(int equip_id, int star)
{
    for (int i = 0; i < equip_conf_count; i++) if (equip_confs[i].equip == equip_id && equip_confs[i].star == star) return &equip_confs[i].awaken;
    return 0;
}
float calcSEquipAttr(int equip_id, unsigned char level, unsigned char star, int attr_index) { return 0; }
int getFuwenCurSlotsLimit(int local_client_id, int card_sid, int slot_pos) { return 0; }
CALLBACK(set_handleEquipStrengthen)
CALLBACK(set_handleEquipStrengthenBreak)
CALLBACK(set_handleEquipFeedExp)
CALLBACK(set_handleEquipAwaken)
CALLBACK(set_handleEquipDropStar)
CALLBACK(set_handleEquipStrengthenAll)
CALLBACK(set_handleEquipStrengthenBreakAll)
CALLBACK(set_handleEquipInfo)
CALLBACK(set_handleShopDiscountActivityStat)
CALLBACK(set_handleCommerceConfigHotUpdate)
CALLBACK(set_handlePlayerLotteryLimitUpdate)
CALLBACK(set_handleLoginQueueInfo)
int getServerOpenDays(int local_client_id) { return 0; }
int getServerOpenDaysByTime(int local_client_id, long long time) { return 0; }
long long getServerOpenTime(int local_client_id) { return 0; }
void *getLittleRechargeItem(int guid) { return 0; }
int getSLittleRechargeIds(int *guids) { return 0; }
/* The core's first top-up rows (by id), each with the rewards a host puts one at a time with
 * putFirstChargeReward (a NULL reward: the row with none more); a negative id forgets them all. */
#pragma pack(push, 4)
struct first_charge_award { int item_id; void *rewards[10]; };
#pragma pack(pop)
static struct first_charge { struct first_charge_award row; struct player_reward rewards[10]; int reward_count; } first_charges[8];
static int first_charge_count;
void putFirstChargeReward(int item, const struct player_reward *reward)
{
    struct first_charge row = { { item } };
    struct first_charge *kept = keepRow(first_charges, first_charge_count, item >= 0 ? &row : 0, row.item_id);
    if (kept == 0 || reward == 0 || kept->reward_count == 10) return;
    kept->rewards[kept->reward_count] = *reward;
    kept->row.rewards[kept->reward_count] = &kept->rewards[kept->reward_count];
    kept->reward_count++;
}
void *getFirstChargeRewardActivityItemItem(int guid) { return findRow(first_charges, first_charge_count, row.item_id, guid); }
int getFirstChargeRewardActivityItemIds(int *guids) { return 0; }
/* The core's top-up gift rows (by guid: a text, the system it leads to, its rewards as the host points
 * at them): none is loaded until a host puts one with putRechargeHaveGiftItem (texts copied); NULL
 * forgets them all. */
#pragma pack(push, 4)
struct recharge_gift { int guid; char *desc, *jump; void *rewards[10]; };
#pragma pack(pop)
static struct recharge_gift recharge_gifts[16];
static int recharge_gift_count;
void putRechargeHaveGiftItem(const struct recharge_gift *gift)
{
    struct recharge_gift *kept = putRow(recharge_gifts, recharge_gift_count, gift, guid);
    if (kept != 0) keep_texts(TEXTS(&kept->desc, &kept->jump));
}
void *getRechargeHaveGiftItemItem(int guid) { return findRow(recharge_gifts, recharge_gift_count, guid, guid); }
int getRechargeHaveGiftItemIds(int *guids)
{
    for (int i = 0; i < recharge_gift_count; i++) guids[i] = recharge_gifts[i].guid;
    return recharge_gift_count;
}
void *getSpurtGiftData(int guid) { return 0; }
int getSpurtGiftDataIds(int *guids) { return 0; }
CALLBACK(set_handleResetRealNameFlag)
CALLBACK(set_handleRealNameRewards)
CALLBACK(set_handleXGRequestSwitchRsp)
CALLBACK(set_handleXGModifySwitchRsp)
/* The core's conquest config (its size, open days, join and battle times): none is loaded until a host
 * puts it with putConquerConf (not part of ClientDll, as putGlobalVar); NULL forgets it. */
#pragma pack(push, 4)
struct conquer_conf { int max_conqueror, max_elimination_round, max_card, open_days[7]; long long join_begin_time, join_expire_time,
    conquer_begin_time, conquer_end_time; int elim_prepare_time, elim_embattle_time, elim_battle_time, max_elim_defeat_count,
    normal_jackpot_money, senior_jackpot_money, vip_join_level, max_vip_conquerors; };
#pragma pack(pop)
static struct conquer_conf conquer_conf;
static int conquer_conf_set;
void putConquerConf(const struct conquer_conf *conf)
{
    conquer_conf_set = conf != 0;
    if (conf != 0) conquer_conf = *conf;
}
void *getConquerConf(void) { return conquer_conf_set ? &conquer_conf : 0; }
CALLBACK(set_handleConquerSyncInfo)
CALLBACK(set_handleConquerJoin)
CALLBACK(set_handleConquerGetFormation)
CALLBACK(set_handleConquerGetConqueror)
CALLBACK(set_handleConquerEmbattle)
CALLBACK(set_handleConquerBeginStage)
CALLBACK(set_handleConquerEndStage)
CALLBACK(set_handleConquerBeginRound)
CALLBACK(set_handleConquerEndRound)
CALLBACK(set_handleConquerStartBattle)
CALLBACK(set_handleConquerSyncBattleInfo)
CALLBACK(set_handleConquerSyncBattleResult)
CALLBACK(set_handleConquerDrawReward)
CALLBACK(set_handleConquerLogInfo)
CALLBACK(set_handleConquerGetBetInfo)
CALLBACK(set_handleConquerBetIn)
CALLBACK(set_handleConquerRankList)
CALLBACK(set_handleConquerShareVideo)
CALLBACK(set_handleConquerShopInfo)
CALLBACK(set_handleConquerShopBuy)
CALLBACK(set_handleConquerSyncPeakInfo)
/* The core's card table (by the card's sid): none is loaded until a host puts a card with putCardData,
 * its texts copied; NULL forgets them all. */
#pragma pack(push, 4)
struct card_data { int card_sid; unsigned char attack_type; char *card_name, *card_icon, *ai_card_icon, *atlas_name, *card_res;
    int monster_type; char *card_short_desc; int talent; unsigned short fragment_id; int attribute_id; unsigned char force_type;
    char *card_desc; int init_star, card_sex; };
#pragma pack(pop)
static struct card_data cards[32];
static int card_count;
void putCardData(const struct card_data *card)
{
    struct card_data *kept = putRow(cards, card_count, card, card_sid);
    if (kept != 0) keep_texts(TEXTS(&kept->card_name, &kept->card_icon, &kept->ai_card_icon, &kept->atlas_name, &kept->card_res,
        &kept->card_short_desc, &kept->card_desc));
}
void *getSCardData(int card_sid) { return findRow(cards, card_count, card_sid, card_sid); }
