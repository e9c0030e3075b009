// Stand-in game server for the client in src/: answers the server-list HTTP GET and every socket.io
// event the client emits (see shared PROTOCOL.md) with the reply event and JSON shape its
// GameWWWManager handler reads. A stand-in only: in-memory state, no database, no anti-cheat,
// no persistence. Run: node stubs/game-server/server.js (env PORT, default 3001; loopback only;
// GAME_SERVER_LOG=1 logs every request and reply).
'use strict';
const http = require('http');
const { Server } = require('socket.io');

const PORT = Number(process.env.PORT) || 3001;
const HOST = '127.0.0.1';
const LOG = !!process.env.GAME_SERVER_LOG;

// ---------------------------------------------------------------- small helpers
const rnd = (lo, hi) => lo + Math.floor(Math.random() * (hi - lo + 1));
const chance = p => Math.random() < p;
const pick = a => a[Math.floor(Math.random() * a.length)];
const int = v => { const n = Number(v); return Number.isFinite(n) ? Math.trunc(n) : 0; };
const pad = n => String(n).padStart(2, '0');
const stamp = d => `${d.getFullYear()}-${pad(d.getMonth() + 1)}-${pad(d.getDate())} ${pad(d.getHours())}:${pad(d.getMinutes())}:${pad(d.getSeconds())}`;

// ---------------------------------------------------------------- fixed tables
const SERVERS = [
  { ID: 1, name: '西镇:一区', port: PORT, updatetime: stamp(new Date()) },
  { ID: 2, name: '东城:二区', port: PORT, updatetime: stamp(new Date()) },
  { ID: 3, name: '南山', port: PORT, updatetime: stamp(new Date()) },
];

const STAT_NAMES = { wuli: '武力', minjie: '敏捷', dingli: '定力', tizhi: '体质', gongji: '攻击', mingzhong: '命中',
  qixue: '气血', fangyu: '防御', shanbi: '闪避', baoji: '暴击', jianren: '坚韧', fali: '法力' };
const PRIMARY = ['wuli', 'minjie', 'dingli', 'tizhi'];
const DERIVED = ['gongji', 'mingzhong', 'qixue', 'fangyu', 'shanbi', 'baoji', 'jianren', 'fali'];
const VIP = [0, 10, 100, 300, 500, 1000, 2000, 5000, 10000, 20000, 50000]; // as the client's GameTextManager.vipLevel
const expNeed = lv => 100 * lv;

// Items (daoju). kind decides what useitem does; gems go into gear sockets via xiangqian.
const ITEMS = {
  1: { name: '体力药水', des: '使用后恢复20点体力', price: 10, kind: 'tili', value: 20 },
  2: { name: '经验丹', des: '使用后获得100点经验', price: 20, kind: 'exp', value: 100 },
  3: { name: '红宝石', des: '宝石，镶嵌到装备上增加20点攻击', price: 50, kind: 'gem', stat: 'gongji', value: 20 },
  4: { name: '蓝宝石', des: '宝石，镶嵌到装备上增加80点气血', price: 50, kind: 'gem', stat: 'qixue', value: 80 },
  5: { name: '金币袋', des: '使用后获得500金币', price: 30, kind: 'coin', value: 500 },
};
const SHOP = [[1, 10], [2, 20], [3, 50], [4, 50], [5, 30]];       // 元宝黑市: [itemid, price in diamond]
const JIFEN_SHOP = [[1, 20], [2, 40], [5, 60]];                  // 积分黑市: [itemid, price in points]

// Skills. Names must be keys of the client's GameTextManager.skillIndex.
const SKILLS = {};
[
  [1, '烈焰斩', 1, 30, 0, 0, 0, 10, '挥出一道烈焰，附加30点攻击'],
  [2, '寒冰诀', 1, 20, 0, 0, 0, 8, '凝聚寒冰之气攻击敌人，附加20点攻击'],
  [3, '雷霆击', 1, 50, 0, 0, 0, 15, '引天雷轰击敌人，附加50点攻击'],
  [4, '回春术', 1, 0, 1, 60, 1, 12, '恢复自身60点气血'],
  [5, '金刚体', 5, 0, 1, 20, 3, 12, '三次受到的伤害降低20%'],
  [6, '疾风剑', 10, 40, 0, 0, 0, 10, '快剑如风，附加40点攻击'],
  [7, '破甲击', 15, 60, 0, 0, 0, 18, '无视敌人防御，附加60点攻击'],
  [8, '吸血术', 20, 30, 0, 0, 0, 15, '附加30点攻击，并吸取伤害一半的气血'],
].forEach(([ID, name, lv, addAttack, isBUFF, BuffSum, time, mp, des]) => {
  SKILLS[ID] = { ID, name, des, lv, tu: 'skill_' + ID, BuffSum, addAttack, time, mp, isBUFF, buffTarget: isBUFF ? 'g' : 'u' };
});
const PUGONG = { ID: 0, name: '普攻', des: '普通攻击', lv: 1, addAttack: 0, isBUFF: 0, BuffSum: 0, buffTarget: 'u', time: 0, mp: 0 };

// Monsters: id is also the client's enemy picture index; map = index of the map in getmapRes.
const MONSTERS = [
  [0, '野兔', 0, 1, 60, 20, 12, 2, 20, 10],
  [1, '灰狼', 0, 2, 100, 30, 18, 4, 35, 18],
  [2, '山贼', 1, 5, 220, 40, 30, 10, 70, 40],
  [3, '毒蛇', 1, 6, 260, 40, 38, 8, 90, 50, 2],
  [4, '黑风护卫', 2, 10, 500, 60, 60, 20, 180, 90, 1],
  [5, '黑风寨主', 2, 12, 800, 100, 80, 30, 300, 160, 3],
].map(([id, name, map, lv, hp, mp, atk, def, exp, coin, skill]) =>
  ({ id, name, tu: 'guai_' + (id + 1), map, lv, hp, mp, atk, def, hit: 40 + lv * 5, dodge: lv * 2, crit: lv * 2, exp, coin, skill }));
const MAPS = [
  { ID: 0, name: '新手村', lv: 1, tu: 'map_1' },
  { ID: 1, name: '青石林', lv: 5, tu: 'map_2' },
  { ID: 2, name: '黑风寨', lv: 10, tu: 'map_3' },
];
// Dungeons: ID 1..N in list order (the client indexes getfuben rows by ID-1).
const FUBEN = [
  { ID: 1, name: '野狼谷', des: '狼群出没的山谷，适合初出茅庐的少侠', lv: 1, tu: 'fuben_1', tili: 5, groups: [[0, 2], [1, 2]] },
  { ID: 2, name: '山贼营地', des: '山贼盘踞之地，毒蛇遍布', lv: 5, tu: 'fuben_2', tili: 8, groups: [[2, 2], [3, 1]] },
  { ID: 3, name: '黑风寨', des: '黑风寨主坐镇的山寨，凶险万分', lv: 10, tu: 'fuben_3', tili: 10, groups: [[4, 2], [5, 1]] },
];

// Gear. buwei 1..6; ss1/ss2 are the base lines, ss3..ss7 yellow, ss8..ss12 red, ss13 orange.
const BUWEI = [null, '武器', '头盔', '衣服', '腰带', '鞋子', '饰品'];
const BASE = { 1: [['gongji', 12], ['mingzhong', 8]], 2: [['fangyu', 6], ['qixue', 40]], 3: [['fangyu', 10], ['qixue', 60]],
  4: [['tizhi', 4], ['qixue', 30]], 5: [['shanbi', 6], ['minjie', 4]], 6: [['baoji', 6], ['fali', 30]] };
const ZBTYPES = { // zbtypeid: [name, buwei, needlv, sellprice]
  1: ['青铜剑', 1, 1, 50], 2: ['玄铁剑', 1, 10, 150], 3: ['皮盔', 2, 1, 40], 4: ['铁盔', 2, 10, 120],
  5: ['布衣', 3, 1, 40], 6: ['锁子甲', 3, 10, 120], 7: ['丝带', 4, 1, 30], 8: ['兽皮腰带', 4, 10, 100],
  9: ['草鞋', 5, 1, 30], 10: ['疾风靴', 5, 10, 100], 11: ['玉佩', 6, 1, 50], 12: ['龙纹戒', 6, 10, 150],
};
const YELLOW = PRIMARY, RED = ['gongji', 'fangyu', 'mingzhong', 'shanbi', 'baoji', 'jianren', 'qixue'], ORANGE = ['gongji', 'qixue', 'fangyu'];
const SCALE = { qixue: 5, fali: 5 };

const MISSIONS = [
  { ID: 1, title: '新手任务', name: '初入江湖', des: '创建角色，踏入江湖', coin: 200, cond: () => true },
  { ID: 2, title: '战斗任务', name: '小试牛刀', des: '在野外战胜一只怪物', coin: 300, cond: r => r.wins >= 1 },
  { ID: 3, title: '成长任务', name: '渐入佳境', des: '角色等级达到5级', coin: 1000, cond: r => r.lv >= 5 },
  { ID: 4, title: '装备任务', name: '披挂上阵', des: '同时穿戴3件装备', coin: 500, cond: r => Object.keys(r.equip).length >= 3 },
  { ID: 5, title: '宗门任务', name: '拜入山门', des: '加入一个宗门', coin: 500, cond: r => !!r.zongmen },
];
const BUFFS = { '攻击+5%': ['gongji', 5], '气血+8%': ['qixue', 8], '防御+6%': ['fangyu', 6],
  '暴击+10%': ['baoji', 10], '命中+8%': ['mingzhong', 8] };
const NEWS = [
  '【公告】欢迎来到江湖，祝各位少侠游戏愉快！',
  '【公告】竞技场已开放，挑战其他少侠可获得积分。',
  '【公告】矿区争夺战火热进行中，占领矿区即可挖取资源。',
  '【公告】宗门系统已开放，快去创建或加入宗门吧！',
  '【公告】游历可获得稀有装备，盘缠越多收获越丰。',
];

// ---------------------------------------------------------------- state (memory only)
const accounts = new Map();   // account name -> { pass, role }
const roles = new Map();      // userid (string) -> role
const listings = [];          // market: { mID, seller (userid), itemid, num, price (per piece) }
const zongmens = new Map();   // zID -> { zID, name, cname, buff, price }
const MINES = [               // mine list: guaiid = -3 - index
  ['铜矿', '金币', 500, '矿霸王五'], ['银矿', '金币', 1000, ''], ['金矿', '元宝', 10, 'lisi'],
  ['玉矿', '积分', 20, ''], ['灵石矿', '经验', 200, '黑风寨主'], ['灵泉', '体力', 10, ''],
].map(([name, ziyuanname, num, holder], i) => ({ guaiid: -3 - i, name, ziyuanname, num, holder }));
let acceptChongzhi = false;   // only POST /test/accept-chongzhi and /test/refuse-chongzhi change it
let nextRoleId = 10001, nextZb = 1, nextMail = 1, nextListing = 1, nextZong = 1;

// ---------------------------------------------------------------- gear
function makeGear(typeId, rate, extra = {}) {
  const [name, buwei, needlv, sellprice] = ZBTYPES[typeId];
  const m = needlv >= 10 ? 2 : 1;
  const g = { zbbagid: nextZb++, zbtypeid: typeId, type: typeId, name, buwei, tu: 'zb_' + typeId, map: 0, needlv, sellprice,
    lv: 0, fumo: 0, lock: 0, kong1: 0, kong2: 0, kong3: 0, auto: false, owner: '', attrs: [], ...extra };
  BASE[buwei].forEach(([k, v], i) => g.attrs.push({ i, k, v: v * m }));
  reroll(g, rate);
  return g;
}
// Redraws the extra lines (ss3..ss13) for the given rate; the base lines ss1/ss2 stay.
function reroll(g, rate, bonus = 1) {
  g.attrs = g.attrs.filter(a => a.i < 2);
  const m = (g.needlv >= 10 ? 2 : 1) * (1 + 0.2 * g.fumo) * bonus;
  const add = (i, keys, lo, hi) => { const k = pick(keys); g.attrs.push({ i, k, v: Math.max(1, Math.round(rnd(lo, hi) * m * (SCALE[k] || 1))) }); };
  if (rate >= 1) { const n = rnd(1, 3); for (let i = 0; i < n; i++) add(2 + i, YELLOW, 2, 6); }
  if (rate === 2) add(12, ORANGE, 8, 15);
  if (rate === 3) { const n = rnd(1, 2); for (let i = 0; i < n; i++) add(7 + i, RED, 6, 14); }
}
// Same rule as GameDataManager.GetZhuangbeiRate over the non-empty ss lines.
function rateOf(g) {
  let r = 0;
  for (const a of [...g.attrs].sort((x, y) => x.i - y.i)) {
    if (a.i >= 2 && a.i <= 6 && r < 1) r = 1;
    if (a.i === 12 && r < 2) r = 2; else if (a.i >= 7 && a.i <= 11 && r < 3) r = 3;
  }
  return r;
}
const eff = (g, a) => (a.i < 2 ? Math.round(a.v * (1 + 0.1 * g.lv)) : a.v);
function ssLines(g) {
  const ss = Array(13).fill('');
  for (const a of g.attrs) ss[a.i] = `${STAT_NAMES[a.k]}+${eff(g, a)}`;
  return ss;
}
function pingfen(g) {
  let p = 0;
  for (const a of g.attrs) p += eff(g, a) * (PRIMARY.includes(a.k) ? 3 : SCALE[a.k] ? 0.4 : 2);
  for (const n of [1, 2, 3]) if (ITEMS[g['kong' + n]]) p += 30;
  return String(Math.round(p));
}
// Every key the gear rows of getzbbag/getzb/rank/shops share (all 13 ss lines always present).
function zbRow(g) {
  const base = eff(g, g.attrs[0]);
  const row = { userid: g.owner, type: g.type, lv: g.lv, fumo: g.fumo, lock: g.lock, kong1: g.kong1, kong2: g.kong2, kong3: g.kong3,
    name: g.name, buwei: g.buwei, tu: g.tu, map: g.map, rate: rateOf(g), max: Math.ceil(base * 1.2), min: Math.floor(base * 0.8),
    sellprice: g.sellprice, needlv: g.needlv, zbtypeid: g.zbtypeid, zbbagid: g.zbbagid };
  ssLines(g).forEach((s, i) => { row['ss' + (i + 1)] = s; });
  row.pingfen = pingfen(g);
  return row;
}
const detail = g => ({ ID: g.zbbagid, ...zbRow(g) });   // ZB_DETAIL: the client reads ID as the zbbagid
function cloneGear(g, owner, extra = {}) {
  return { ...g, attrs: g.attrs.map(a => ({ ...a })), zbbagid: nextZb++, owner, ...extra };
}
function randomGear(owner, odds = [0.6, 0.25, 0.1, 0.05], types = Object.keys(ZBTYPES)) {
  let x = Math.random(), rate = 0;
  while (rate < 3 && x >= odds[rate]) { x -= odds[rate]; rate++; }
  return makeGear(int(pick(types)), rate, { owner });
}
// Fixed gear shop pieces (rolled once at start): zbbagid is the shop entry id the client sends back.
const ZBSHOP = [[2, 1, 200], [6, 2, 300], [12, 3, 800]].map(([t, rate, price], i) => ({ price, g: makeGear(t, rate, { zbbagid: i + 1 }) }));
const JIFEN_ZBSHOP = [[1, 0, 50], [9, 1, 120], [4, 1, 200]].map(([t, rate, price], i) => ({ price, g: makeGear(t, rate, { zbbagid: i + 1 }) }));
nextZb = 100;

// ---------------------------------------------------------------- roles
function newRole(name, pass) {
  const ID = nextRoleId++, userid = String(ID);
  const r = { ID, userid, name, exp: 0, lv: 1, coin: 1000, diamond: 100, points: 100, leichong: 0, tili: 100,
    bag: { 1: 5, 2: 2, 3: 3, 5: 1 }, zbbag: [], equip: {}, skills: [1], claimed: {}, mails: [], team: null, zongmen: 0, wins: 0 };
  r.equip[1] = makeGear(1, 0, { owner: userid });
  [[3, 0], [5, 1], [9, 2], [11, 3]].forEach(([t, rate]) => r.zbbag.push(makeGear(t, rate, { owner: userid })));
  const inviter = name === 'lisi' ? 'zhangsan' : 'lisi';
  r.mails.push({ ID: nextMail++, leibie: 1, from: inviter, des: `${inviter}邀请你加入他的队伍，是否同意？` });
  r.mails.push({ ID: nextMail++, leibie: 0, des: '欢迎来到江湖！新手礼包已放入背包，祝少侠一路顺风。' });
  accounts.set(name, { pass, role: r });
  roles.set(userid, r);
  return r;
}
const roleByName = n => (accounts.get(n) || {}).role;
function stats(r) {
  const lv = r.lv, s = { wuli: 10 + 3 * (lv - 1), minjie: 10 + 2 * (lv - 1), dingli: 10 + 2 * (lv - 1), tizhi: 10 + 3 * (lv - 1) };
  const add = {}, plus = (k, v) => { add[k] = (add[k] || 0) + v; };
  for (const g of Object.values(r.equip)) {
    for (const a of g.attrs) plus(a.k, eff(g, a));
    for (const n of [1, 2, 3]) { const it = ITEMS[g['kong' + n]]; if (it && it.kind === 'gem') plus(it.stat, it.value); }
  }
  for (const k of PRIMARY) s[k] += add[k] || 0;
  Object.assign(s, { gongji: s.wuli * 2 + lv * 2, mingzhong: s.minjie * 2 + 50, qixue: s.tizhi * 20 + 100, fangyu: s.tizhi + s.dingli,
    shanbi: s.minjie, baoji: Math.floor(s.wuli / 2), jianren: s.dingli, fali: s.dingli * 5 + 50 });
  for (const k of DERIVED) s[k] += add[k] || 0;
  const z = zongmens.get(r.zongmen), b = z && BUFFS[z.buff];
  if (b) s[b[0]] = Math.round(s[b[0]] * (1 + b[1] / 100));
  return s;
}
const zhanli = s => Math.round(s.gongji * 2 + s.qixue / 5 + s.fangyu * 2 + s.mingzhong + s.shanbi * 2 + s.baoji * 2 + s.jianren + s.fali / 5);
const guizu = leichong => { let v = 0; VIP.forEach((t, i) => { if (leichong >= t) v = i; }); return v; };
function roleInfo(r) {
  const s = stats(r);
  const d = { ID: r.ID, userid: r.userid, exp: r.exp, lv: r.lv, name: r.name, coin: r.coin, diamond: r.diamond, points: r.points,
    leichong: r.leichong, zhanli: zhanli(s), tili: r.tili, guizu: guizu(r.leichong) };
  for (const k of [...PRIMARY, ...DERIVED]) d[k + 's'] = String(s[k]);
  return d;
}
function addExp(r, n) {
  let up = false;
  r.exp += n;
  while (r.exp >= expNeed(r.lv)) { r.exp -= expNeed(r.lv); r.lv++; up = true; }
  return up;
}
function addItem(r, id, n) { r.bag[id] = (r.bag[id] || 0) + n; if (r.bag[id] <= 0) delete r.bag[id]; }
const CURRENCY = { coin: '金币不足', diamond: '元宝不足', points: '积分不足' };
function pay(r, cur, amount) {   // returns an error text, or '' after taking the price
  if (!(amount >= 0)) return '价格错误';
  if (r[cur] < amount) return CURRENCY[cur];
  r[cur] -= amount;
  return '';
}
const itemRow = (id, extra = {}) => ({ ID: id, name: ITEMS[id].name, des: ITEMS[id].des, price: ITEMS[id].price, tu: 'item_' + id, ...extra });
const daojuRow = id => ({ id, name: ITEMS[id].name, des: ITEMS[id].des, price: ITEMS[id].price, map: 0, tu: 'item_' + id });
const findGear = (r, id) => r.zbbag.find(g => g.zbbagid === id) || Object.values(r.equip).find(g => g.zbbagid === id);

// ---------------------------------------------------------------- fights
const jineng = k => ({ id: String(k.ID), name: k.name, level: String(k.lv), des: k.des, addAttack: String(k.addAttack),
  isBUFF: String(k.isBUFF), BuffSum: String(k.BuffSum), buffTarget: k.buffTarget, time: String(k.time), mp: k.mp });
function fighter(o) { return { ...o, maxHp: o.hp, maxMp: o.mp, shield: 0, n: 0 }; }
function roleFighter(r) {
  const s = stats(r);
  return fighter({ name: r.name, hp: s.qixue, mp: s.fali, atk: s.gongji, def: s.fangyu, hit: s.mingzhong, dodge: s.shanbi,
    crit: s.baoji, ten: s.jianren, skills: r.skills.map(id => SKILLS[id]).filter(Boolean) });
}
const monsterFighter = (m, scale = 1) => fighter({ name: m.name, hp: Math.round(m.hp * scale), mp: m.mp, atk: Math.round(m.atk * scale),
  def: Math.round(m.def * scale), hit: m.hit, dodge: m.dodge, crit: m.crit, ten: 0, skills: m.skill ? [SKILLS[m.skill]] : [] });
function chooseSkill(a) {
  a.n++;
  if (a.skills.length && a.n % 2 === 0) { const k = a.skills[(a.n / 2) % a.skills.length]; if (k.mp <= a.mp) return k; }
  return PUGONG;
}
// Alternating attacks, "g" = the player, "u" = the foe, appended to zhandou; returns the winner or null.
function fight(me, foe, zhandou, maxEntries = 40) {
  let turn = 'g';
  for (let n = 0; n < maxEntries; n++) {
    const [a, d] = turn === 'g' ? [me, foe] : [foe, me];
    const k = chooseSkill(a);
    let shanghai = 0, shanbi = false, baoji = false;
    a.mp -= k.mp;
    if (k.name === '回春术') a.hp = Math.min(a.maxHp, a.hp + k.BuffSum + a.atk);
    else if (k.name === '金刚体') a.shield = k.time;
    else if (chance(d.dodge / (d.dodge + a.hit + 100))) shanbi = true;
    else {
      const def = k.name === '破甲击' ? 0 : d.def;
      shanghai = Math.max(1, Math.round((a.atk + k.addAttack - def / 2) * (0.9 + Math.random() * 0.2)));
      if (chance(a.crit / (a.crit + d.ten + 100))) { baoji = true; shanghai = Math.round(shanghai * 1.5); }
      if (d.shield > 0) { d.shield--; shanghai = Math.max(1, Math.round(shanghai * 0.8)); }
      d.hp = Math.max(0, d.hp - shanghai);
      if (k.name === '吸血术') a.hp = Math.min(a.maxHp, a.hp + Math.round(shanghai / 2));
    }
    zhandou.push({ jineng: jineng(k), shanbi, baoji, shanghai, attacker: turn, g_hp: me.hp, u_hp: foe.hp, g_mp: me.mp, u_mp: foe.mp });
    if (d.hp <= 0) return turn;
    turn = turn === 'g' ? 'u' : 'g';
  }
  return null;
}
const initOf = (f, extra) => ({ hp: f.maxHp, mp: f.maxMp, ...extra });
// Win rewards that really change the role: exp (level ups), coin, points, items, gear into zbbag.
function reward(r, { exp = 0, coin = 0, points = 0, dropItem = 0, dropZb = 0 }) {
  const daoju = [], zb = [];
  r.coin += coin; r.points += points;
  if (chance(dropItem)) { const id = int(pick(Object.keys(ITEMS))); addItem(r, id, 1); daoju.push(daojuRow(id)); }
  if (chance(dropZb)) { const g = randomGear(r.userid); g.auto = true; r.zbbag.push(g); zb.push({ id: g.zbtypeid, ...zbRow(g) }); }
  const lvup = addExp(r, exp);
  return { jiangli: { earnExp: exp, daoju, zb }, lvup, note: zb.length ? `获得装备：${zb.map(z => z.name).join('、')}` : '' };
}

// ---------------------------------------------------------------- http + socket.io
const httpServer = http.createServer((req, res) => {
  const url = req.url.split('?')[0];
  const text = (code, body) => { res.writeHead(code, { 'Content-Type': 'text/plain; charset=utf-8' }); res.end(body); };
  if (req.method === 'GET' && url === '/') return text(200, JSON.stringify(SERVERS));
  if (req.method === 'POST' && url === '/test/accept-chongzhi') { acceptChongzhi = true; return text(200, 'ok'); }
  if (req.method === 'POST' && url === '/test/refuse-chongzhi') { acceptChongzhi = false; return text(200, 'ok'); }
  text(404, 'not found');
});
const io = new Server(httpServer);
const handlers = {};
// needRole: the handler gets the role named by data.userid (or the socket's login) or a popup is sent.
const on = (ev, fn, needRole = true) => { handlers[ev] = { fn, needRole }; };
const send = (s, ev, obj) => { if (LOG) console.log('->', ev, JSON.stringify(obj).slice(0, 200)); s.emit(ev, obj); };
const popup = (s, msg) => send(s, 'popup', { data: { msg } });
const news = line => io.to('players').emit('news', { data: line });

io.on('connection', s => {
  for (const [ev, h] of Object.entries(handlers)) {
    s.on(ev, d => {
      try {
        d = d && typeof d === 'object' && !Array.isArray(d) ? d : {};
        if (LOG) console.log('<-', ev, JSON.stringify(d));
        let r = null;
        if (h.needRole) {
          r = roles.get(d.userid !== undefined ? String(d.userid) : s.data.userid);
          if (!r) return popup(s, '用户不存在，请重新登录');
        }
        h.fn(d, s, r);
      } catch (e) { console.error(`[${ev}] handler error:`, e); }
    });
  }
  s.on('disconnect', () => { if (LOG) console.log('disconnect', s.data.userid || ''); });
});

// ---- login
on('reg', (d, s) => {
  const name = String(d.name ?? '').trim(), pass = String(d.pass ?? ''), mode = int(d.iszhuce);
  if (!name || !pass) return popup(s, '账号或密码不能为空');
  const acc = accounts.get(name);
  let r;
  if (mode === 1) {
    if (acc) return popup(s, '该账号已被注册');
    r = newRole(name, pass);
    console.log(`register ${name} -> userid ${r.userid}`);
  } else if (mode === 2) {
    if (!acc) return popup(s, '账号不存在');
    if (acc.pass !== pass) return popup(s, '密码错误');
    r = acc.role;
  } else return popup(s, '请求错误');
  s.data.userid = r.userid;
  s.join('players');
  send(s, 'getreg', { data: { userid: r.userid } });
}, false);

// ---- status
on('getrolestatus', (d, s, r) => send(s, 'updateroleinfo', { data: roleInfo(r) }));
on('getpercent', (d, s, r) => send(s, 'getpercentRes', { data: Math.min(100, Math.floor(r.exp * 100 / expNeed(r.lv))) }));

// ---- maps, monsters, fights
on('getmap', (d, s) => send(s, 'getmapRes', { data: MAPS.map(m => ({ guai: MONSTERS.filter(g => g.map === m.ID)
  .map(g => ({ id: g.id, name: g.name, tu: g.tu, map: g.map, lv: g.lv, hp: g.hp, exp: g.exp })), ...m })) }));
on('daguai', (d, s, r) => {
  const gid = int(d.guaiid);
  if (gid <= -3 && gid >= -8) return attackMine(s, r, gid);
  const fail = () => send(s, 'daguaiRes', { data: { success: false } });
  const m = MONSTERS[gid];
  if ((gid !== -1 && !m) || r.tili < 1) return fail();
  let foe, init1, rw;
  if (gid === -1) {   // arena: another account's role, or a generated rival
    const others = [...roles.values()].filter(o => o !== r);
    const o = others.length ? pick(others) : null;
    foe = o ? roleFighter(o) : monsterFighter({ ...MONSTERS[0], name: '江湖游侠', hp: 300, atk: 25, def: 15 }, Math.max(1, r.lv / 2));
    init1 = initOf(foe, { exp: 0, map: -1, name: foe.name, tu: 'role' });
    rw = { exp: 20 * r.lv, coin: 50, points: 10 };
  } else {
    foe = monsterFighter(m);
    init1 = initOf(foe, { exp: m.exp, map: m.map, name: m.name, tu: m.tu });
    rw = { exp: m.exp, coin: m.coin, dropItem: 0.3, dropZb: 0.35 };
  }
  r.tili -= 1;
  const me = roleFighter(r), zhandou = [], w = fight(me, foe, zhandou);
  const data = { success: true, init: [initOf(me), init1], zhandou, g_win: w === 'g' ? 1 : w === 'u' ? 2 : 3,
    g_hp_after_fight: me.hp, lvup: false, note: '' };
  if (w === 'g') { r.wins++; Object.assign(data, reward(r, rw)); }
  send(s, 'daguaiRes', { data });
});
on('getfuben', (d, s) => send(s, 'getfubenRes', { data: FUBEN.map(({ ID, name, des, lv, tu }) => ({ ID, name, des, lv, tu })) }));
on('fuben', (d, s, r) => {
  const f = FUBEN.find(x => x.ID === int(d.fubenid));
  if (!f || r.tili < f.tili) return send(s, 'fubenRes', { data: { success: false, err: f ? '体力不足' : '副本不存在' } });
  r.tili -= f.tili;
  const me = roleFighter(r), zhandou = [], init = [initOf(me)];
  let won = true, exp = 0, coin = 0;
  for (const [mid, num] of f.groups) {
    const m = MONSTERS[mid];
    init.push({ hp: m.hp, mp: m.mp, exp: m.exp, map: m.map, name: m.name, tu: String(m.id + 1), num });   // tu: the client int.Parse()s it
    for (let i = 0; i < num && won; i++) {
      won = fight(me, monsterFighter(m), zhandou, 80 - zhandou.length) === 'g';
      exp += m.exp; coin += m.coin;
    }
  }
  const data = { success: true, init, zhandou, g_win: won, g_hp_after_fight: me.hp, lvup: false };
  if (won) { r.wins++; Object.assign(data, reward(r, { exp, coin, dropItem: 0.6, dropZb: 0.5 })); delete data.note; }
  send(s, 'fubenRes', { data });
});

// ---- mines
function attackMine(s, r, gid) {
  const k = MINES[-3 - gid], fail = err => send(s, 'gongchengRes', { data: { success: false, err } });
  if (k.holder === r.name) return fail('这是你自己的矿区');
  if (r.tili < 1) return fail('体力不足');
  r.tili -= 1;
  const holder = roleByName(k.holder);
  const foe = holder ? roleFighter(holder) : monsterFighter({ ...MONSTERS[1], name: k.holder || '守矿者' }, 1 + (-3 - gid) * 0.5);
  const me = roleFighter(r), zhandou = [], w = fight(me, foe, zhandou);
  const data = { success: true, init: [initOf(me), initOf(foe, { exp: 50, map: gid, name: foe.name, tu: holder ? 'role' : 'guai_2' })],
    zhandou, g_win: w === 'g' ? 1 : w === 'u' ? 2 : 3, g_hp_after_fight: me.hp, lvup: false, note: '' };
  if (w === 'g') {
    k.holder = r.name;
    data.lvup = addExp(r, 50);
    data.note = `你占领了${k.name}，可以开采${k.ziyuanname}了`;
  }
  send(s, 'gongchengRes', { data });
}
on('getchengchis', (d, s) => send(s, 'getchengchisRes',
  { data: MINES.map(({ guaiid, holder, ziyuanname, num }) => ({ guaiid, name: holder, ziyuanname, num })) }));
on('wakuang', (d, s, r) => {
  const mine = MINES.filter(k => k.holder === r.name);
  if (!mine.length) return send(s, 'wakuangRes', { data: { note: '这不是你的矿区，请先占领矿区再来开采' } });
  const got = mine.map(k => {
    if (k.ziyuanname === '金币') r.coin += k.num;
    else if (k.ziyuanname === '元宝') r.diamond += k.num;
    else if (k.ziyuanname === '积分') r.points += k.num;
    else if (k.ziyuanname === '体力') r.tili += k.num;
    else addExp(r, k.num);
    return `${k.name}${k.ziyuanname}${k.num}`;
  });
  send(s, 'wakuangRes', { data: { note: `挖矿成功，获得${got.join('、')}` } });
});
on('kuangnews', (d, s, r) => {
  const held = MINES.filter(k => k.holder === r.name).map(k => k.name);
  news(`【矿区】${r.name}` + (held.length ? `在矿区争夺战中占领了${held.join('、')}！` : '正在矿区争夺战中奋战！'));
});

// ---- skills
on('getskills', (d, s, r) => send(s, 'getskillsRes', { data: Object.values(SKILLS).map(k => ({ ID: k.ID, name: k.name, des: k.des,
  lv: k.lv, tu: k.tu, BuffSum: k.BuffSum, addAttack: k.addAttack, time: k.time, mp: k.mp, use: r.skills.includes(k.ID) })) }));
on('useskill', (d, s, r) => {
  const ids = [...new Set((Array.isArray(d.skills) ? d.skills : []).map(int).filter(x => x !== 0))];
  const err = e => send(s, 'useskillRes', { data: { success: 0, err: e } });
  if (ids.length > 4) return err('最多只能装配4个技能');
  const bad = ids.find(id => !SKILLS[id]);
  if (bad !== undefined) return err('技能不存在');
  const locked = ids.map(id => SKILLS[id]).find(k => k.lv > r.lv);
  if (locked) return err(`${locked.name}需要${locked.lv}级开放`);
  r.skills = ids;
  send(s, 'useskillRes', { data: { success: 1, err: '' } });
});

// ---- shops and bag
on('getShop', (d, s) => send(s, 'getShopRes', { data: SHOP.map(([id, price]) => itemRow(id, { price })) }));
on('getjifenShop', (d, s) => send(s, 'getjifenShopRes', { data: JIFEN_SHOP.map(([id, price]) => itemRow(id, { price })) }));
function buyItem(ev, table, cur) {
  on(ev, (d, s, r) => {
    const id = int(d.itemid), n = int(d.buyNum), row = table.find(([i]) => i === id);
    const fail = err => send(s, ev + 'Res', { data: { success: 0, err } });
    if (!row) return fail('商品不存在');
    if (n <= 0) return fail('购买数量错误');
    const err = pay(r, cur, row[1] * n);
    if (err) return fail(err);
    addItem(r, id, n);
    send(s, ev + 'Res', { data: { success: 1, itemid: id, buyNum: n, totalPrice: row[1] * n } });
  });
}
buyItem('buyItem', SHOP, 'diamond');
buyItem('buyItemjifen', JIFEN_SHOP, 'points');
on('getbag', (d, s, r) => send(s, 'updatebag', { data: Object.entries(r.bag).filter(([, n]) => n > 0)
  .map(([id, num]) => itemRow(int(id), { num, userid: r.userid, map: 0 })) }));
on('useitem', (d, s, r) => {
  const id = int(d.itemid), n = int(d.num), it = ITEMS[id];
  const note = t => send(s, 'useitemRes', { data: { note: t } });
  if (!it || n <= 0 || (r.bag[id] || 0) < n) return note('物品数量不足');
  if (it.kind === 'gem') return note('宝石无法直接使用，请镶嵌到装备上');
  addItem(r, id, -n);
  const v = it.value * n;
  if (it.kind === 'tili') { r.tili += v; return note(`使用了${n}个${it.name}，恢复体力${v}点`); }
  if (it.kind === 'coin') { r.coin += v; return note(`使用了${n}个${it.name}，获得金币${v}`); }
  const up = addExp(r, v);
  note(`使用了${n}个${it.name}，获得经验${v}点${up ? `，升到了${r.lv}级` : ''}`);
});

// ---- gear
on('getzbbag', (d, s, r) => send(s, 'getzbbagRes', { data: r.zbbag.map(zbRow) }));
on('getzb', (d, s, r) => send(s, 'getzbRes', { data: Object.values(r.equip).map(g => {
  const { zbbagid, userid, lock, ...row } = zbRow(g);   // equipped rows carry no zbbagid
  return row;
}) }));
on('chuan', (d, s, r) => {
  const g = r.zbbag.find(x => x.zbbagid === int(d.zbbagid));
  if (!g) return send(s, 'chuanRes', { success: 0, err: '装备不存在' });
  if (g.needlv > r.lv) return send(s, 'chuanRes', { success: 0, err: `需要等级${g.needlv}才能穿戴` });
  r.zbbag = r.zbbag.filter(x => x !== g);
  if (r.equip[g.buwei]) r.zbbag.push(r.equip[g.buwei]);
  r.equip[g.buwei] = g;
  send(s, 'chuanRes', { success: 1, err: '' });
});
on('tuo', (d, s, r) => {
  const g = r.equip[int(d.buwei)];
  if (!g) return send(s, 'tuoRes', { success: 0, data: { err: '该部位没有装备' } });
  delete r.equip[g.buwei];
  r.zbbag.push(g);
  send(s, 'tuoRes', { success: 1, data: { err: '' } });
});
// Forge/reforge/enchant/strengthen: top-level success and err, data = ZB_DETAIL of the piece.
function gearAction(ev, act) {
  on(ev, (d, s, r) => {
    const g = findGear(r, int(d.zbid));
    const err = g ? act(r, g) : '装备不存在';
    send(s, ev + 'Res', err ? { success: 0, err } : { success: 1, data: detail(g), err: '' });
  });
}
gearAction('coinfumo', (r, g) => pay(r, 'coin', 500 * (g.fumo + 1)) || (g.fumo++, reroll(g, rateOf(g)), ''));
gearAction('diamondfumo', (r, g) => pay(r, 'diamond', 10 * (g.fumo + 1)) || (g.fumo++, reroll(g, rateOf(g), 1.3), ''));
gearAction('chongzhu', (r, g) => pay(r, 'coin', 300) || (reroll(g, rateOf(g)), ''));
gearAction('shenqi', (r, g) => {   // forge: raises the quality by one step
  const rate = rateOf(g);
  return rate >= 3 ? '装备已是最高品质' : pay(r, 'coin', 1000 * (rate + 1)) || (reroll(g, rate + 1), '');
});
gearAction('qianghua', (r, g) => (g.lv >= 20 ? '装备已强化到最高等级' : pay(r, 'coin', 200 * (g.lv + 1)) || (g.lv++, '')));
const fenjieValue = g => g.sellprice * (1 + g.lv);
on('fenjie', (d, s, r) => {
  const id = int(d.zbid), g = r.zbbag.find(x => x.zbbagid === id);
  const fail = err => send(s, 'fenjieRes', { data: { success: 0, zbbagid: id, coinsEarn: 0, err } });
  if (!g) return fail(findGear(r, id) ? '请先卸下装备再分解' : '装备不存在');
  if (g.lock) return fail('装备已锁定，无法分解');
  r.zbbag = r.zbbag.filter(x => x !== g);
  r.coin += fenjieValue(g);
  send(s, 'fenjieRes', { data: { success: 1, zbbagid: id, coinsEarn: fenjieValue(g), err: '' } });
});
on('yijianfenjie', (d, s, r) => {
  const full = int(d.full) === 1, out = r.zbbag.filter(g => !g.lock && (!full || g.auto));
  if (!out.length) return send(s, 'yijianfenjieRes', { data: { note: '没有可以分解的装备' } });
  const coin = out.reduce((t, g) => t + fenjieValue(g), 0);
  r.zbbag = r.zbbag.filter(g => !out.includes(g));
  r.coin += coin;
  send(s, 'yijianfenjieRes', { data: { note: `一键分解了${out.length}件装备，获得${coin}金币` } });
});
on('lock', (d, s, r) => {
  const g = findGear(r, int(d.zbid)), lock = int(d.lock) ? 1 : 0;
  if (!g) return send(s, 'lockRes', { data: { success: 0, lock, msg: '装备不存在' } });
  g.lock = lock;
  send(s, 'lockRes', { data: { success: 1, lock, msg: lock ? '装备已锁定' : '装备已解锁' } });
});
on('xiangqian', (d, s, r) => {
  const g = findGear(r, int(d.zbid)), baoshi = int(d.baoshi), kong = int(d.kong), it = ITEMS[baoshi];
  const fail = msg => send(s, 'xiangqianRes', { data: { success: 0, msg, kong, baoshi } });
  if (!g) return fail('装备不存在');
  if (kong < 1 || kong > 3) return fail('宝石孔不存在');
  if (!it || it.kind !== 'gem') return fail('只能镶嵌宝石');
  if (!r.bag[baoshi]) return fail('背包中没有该宝石');
  if (g['kong' + kong]) return fail('该孔已镶嵌宝石');
  addItem(r, baoshi, -1);
  g['kong' + kong] = baoshi;
  send(s, 'xiangqianRes', { data: { success: 1, msg: `镶嵌成功，${g.name}获得${it.name}加成`, kong, baoshi } });
});

// ---- gear shops and draw
on('getzbshop', (d, s) => send(s, 'getzbshopRes', { data: ZBSHOP.map(e => ({ price: e.price, ...zbRow(e.g) })) }));
on('getjifenzbShop', (d, s) => send(s, 'getjifenzbShopRes', { data: JIFEN_ZBSHOP.map(e => ({ price: e.price, ...zbRow(e.g) })) }));
function buyZb(ev, table, cur) {
  on(ev, (d, s, r) => {
    const e = table.find(x => x.g.zbbagid === int(d.zbid));
    const err = e ? pay(r, cur, e.price) : '装备不存在';
    if (err) return send(s, ev + 'Res', { data: { success: 0, err } });
    const g = cloneGear(e.g, r.userid);
    r.zbbag.push(g);
    send(s, ev + 'Res', { data: { success: 1, zbbagid: g.zbbagid, price: e.price, zb: { ID: g.zbtypeid, price: e.price, ...zbRow(g) } } });
  });
}
buyZb('buyzb', ZBSHOP, 'diamond');
buyZb('buyzbjifen', JIFEN_ZBSHOP, 'points');
on('chouzb', (d, s, r) => {
  const price = int(d.price);
  if (price < 1 || price > 1000) return send(s, 'chouzbRes', { success: 0, err: '盘缠需在1到1000元宝之间' });
  const err = pay(r, 'diamond', price);
  if (err) return send(s, 'chouzbRes', { success: 0, err });
  const p = price / 1000, g = randomGear(r.userid, [0.6 - 0.4 * p, 0.25, 0.1 + 0.1 * p]);
  r.zbbag.push(g);
  const story = `你带着${price}元宝盘缠游历到${pick(['洛阳', '长安', '苏州', '大理', '塞北', '东海'])}，` +
    `${pick(['在一座古庙中', '从一位隐士手中', '在山洞深处', '于集市角落'])}得到了${g.name}。`;
  send(s, 'chouzbRes', { success: 1, data: { jiangli_zb: { ID: g.zbtypeid, ...zbRow(g), story } }, err: '' });
});

// ---- recharge (unpaid unless a test has called POST /test/accept-chongzhi)
on('chongzhi', (d, s, r) => {
  const num = int(d.num);
  if (!acceptChongzhi || num <= 0) return send(s, 'chongzhiRes', { success: 0 });
  r.diamond += num; r.leichong += num;
  send(s, 'chongzhiRes', { success: 1 });
});

// ---- market
const listingRow = l => ({ ID: l.itemid, name: ITEMS[l.itemid].name, des: ITEMS[l.itemid].des, total: l.price * l.num, price: l.price,
  tu: 'item_' + l.itemid, mID: l.mID, num: l.num, itemid: l.itemid });
on('getmarket', (d, s) => {
  if (d.userid === undefined || d.userid === '') return send(s, 'getmarketRes', { userid: '', data: listings.map(listingRow) });
  const uid = String(d.userid);
  send(s, 'getmarketRes', { userid: uid, data: listings.filter(l => l.seller === uid).map(listingRow) });
}, false);
on('shangjia', (d, s, r) => {
  const itemid = int(d.itemid), num = int(d.num), price = int(d.price);
  const fail = err => send(s, 'shangjiaRes', { data: { success: 0, err } });
  if (!ITEMS[itemid] || num <= 0 || (r.bag[itemid] || 0) < num) return fail('物品数量不足');
  if (price <= 0) return fail('价格错误');
  addItem(r, itemid, -num);
  const l = { mID: nextListing++, seller: r.userid, itemid, num, price };
  listings.push(l);
  send(s, 'shangjiaRes', { data: { success: 1, num, userid: r.userid, itemid, mID: l.mID } });
});
on('buymarket', (d, s, r) => {
  const l = listings.find(x => x.mID === int(d.marketid));
  const fail = err => send(s, 'buymarketRes', { data: { success: 0, err } });
  if (!l) return fail('该商品已下架');
  if (l.seller === r.userid) return fail('不能购买自己上架的物品');
  const err = pay(r, 'diamond', l.price * l.num);
  if (err) return fail(err);
  listings.splice(listings.indexOf(l), 1);
  addItem(r, l.itemid, l.num);
  const seller = roles.get(l.seller);
  if (seller) seller.diamond += l.price * l.num;
  send(s, 'buymarketRes', { data: { success: 1, mID: l.mID, num: l.num } });
});
on('xiajia', (d, s, r) => {
  const l = listings.find(x => x.mID === int(d.marketid) && x.seller === r.userid);
  if (!l) return send(s, 'xiajiaRes', { data: { success: 0, err: '该商品不存在' } });
  listings.splice(listings.indexOf(l), 1);
  addItem(r, l.itemid, l.num);
  send(s, 'xiajiaRes', { data: { success: 1, mID: l.mID, num: l.num, userid: r.userid, ID: l.itemid } });
});

// ---- leaderboards
function playerRow(r) {
  const { ID, exp, lv, name, coin, diamond, points, leichong, zhanli: z, ...rest } = roleInfo(r);
  delete rest.userid; delete rest.tili; delete rest.guizu;
  return { ID, exp, lv, name, coin, diamond, points, leichong, zhanli: z, ...rest, zb: Object.values(r.equip).map(zbRow) };
}
on('rankpk', (d, s) => send(s, 'rankpkRes', { data: [...roles.values()].map(playerRow).sort((a, b) => b.zhanli - a.zhanli) }));
on('ranklv', (d, s) => send(s, 'ranklvRes', { data: [...roles.values()].map(playerRow).sort((a, b) => b.lv - a.lv || b.exp - a.exp) }));

// ---- missions (done on the wire = reward already claimed, as Panel_ui_10_rewardElement shows it)
on('getmissions', (d, s, r) => send(s, 'getmissionsRes', { data: MISSIONS.map(m => ({ ID: m.ID, title: m.title, name: m.name,
  des: `${m.des}（奖励${m.coin}金币）`, done: !!r.claimed[m.ID], tu: 'mission_' + m.ID })) }));
on('donemission', (d, s, r) => {
  const m = MISSIONS.find(x => x.ID === int(d.mid));
  const fail = err => send(s, 'donemissionRes', { data: { success: 0, err } });
  if (!m) return fail('任务不存在');
  if (r.claimed[m.ID]) return fail('该任务奖励已经领取过了');
  if (!m.cond(r)) return fail(`任务【${m.name}】尚未完成：${m.des}`);
  r.claimed[m.ID] = true;
  r.coin += m.coin;
  send(s, 'donemissionRes', { data: { success: 1, des: `完成任务【${m.name}】，获得${m.coin}金币` } });
});

// ---- mail and team
on('getmails', (d, s, r) => send(s, 'getmailsRes', { data: r.mails.map(({ ID, des, leibie }) => ({ ID, des, leibie })) }));
on('donemails', (d, s, r) => {
  const m = r.mails.find(x => x.ID === int(d.mid));
  if (!m) return send(s, 'donemailsRes', { data: { note: '邮件不存在' } });
  r.mails = r.mails.filter(x => x !== m);
  let note = '邮件已删除';
  if (m.leibie === 1 && int(d.confirm) === 1) { r.team = m.from; note = `你已加入${m.from}的队伍`; }
  else if (m.leibie === 1) note = `你拒绝了${m.from}的组队邀请`;
  send(s, 'donemailsRes', { data: { note } });
});
on('zudui', (d, s, r) => {
  const name = String(d.name ?? '').trim(), t = roleByName(name);
  if (!t) return popup(s, '玩家不存在');
  if (t === r) return popup(s, '不能邀请自己组队');
  t.mails.push({ ID: nextMail++, leibie: 1, from: r.name, des: `${r.name}邀请你加入他的队伍，是否同意？` });
  popup(s, `已向${name}发出组队邀请`);
});
on('quitteam', (d, s, r) => {
  const msg = r.team ? `你已退出${r.team}的队伍` : '你还没有加入任何队伍';
  r.team = null;
  send(s, 'quitteamRes', { data: { msg } });
});

// ---- sects (fees in 元宝 = diamond; creating costs 10 x the entry fee, as the create form shows)
on('getzongmens', (d, s, r) => {
  const rows = [...zongmens.values()].map(({ zID, name, cname, buff, price }) => ({ zID, name, cname, buff, price }));
  const z = zongmens.get(r.zongmen);
  send(s, 'getzongmensRes', { data: { zongmens: rows.length ? rows : null, myzongmen: z ? { name: z.name, buff: z.buff, cname: z.cname } : null } });
});
on('createzongmen', (d, s, r) => {
  const name = String(d.name ?? '').trim(), price = int(d.price);
  const fail = err => send(s, 'createzongmenRes', { data: { success: 0, err } });
  if (!name) return fail('宗门名称不能为空');
  if (price <= 0) return fail('入门费不能为0元宝');
  if (r.zongmen) return fail('你已经加入了宗门，请先退出');
  if ([...zongmens.values()].some(z => z.name === name)) return fail('该宗门名称已被使用');
  const err = pay(r, 'diamond', price * 10);
  if (err) return fail(err);
  const z = { zID: nextZong++, name, cname: r.name, buff: '', price };
  zongmens.set(z.zID, z);
  r.zongmen = z.zID;
  send(s, 'createzongmenRes', { data: { success: 1, err: '' } });
});
on('joinzongmen', (d, s, r) => {
  const z = zongmens.get(int(d.zid)), res = (success, msg) => send(s, 'joinzongmenRes', { data: { success, msg } });
  if (!z) return res(0, '宗门不存在');
  if (r.zongmen) return res(0, '你已经加入了宗门，请先退出');
  const err = pay(r, 'diamond', z.price);
  if (err) return res(0, err);
  const creator = roleByName(z.cname);
  if (creator) creator.diamond += z.price;
  r.zongmen = z.zID;
  res(1, `成功加入宗门【${z.name}】`);
});
on('quitzongmen', (d, s, r) => {
  const z = zongmens.get(r.zongmen);
  let msg = '尚未加入宗门';
  if (z && z.cname === r.name) {   // the founder leaving dissolves the sect
    zongmens.delete(z.zID);
    for (const o of roles.values()) if (o.zongmen === z.zID) o.zongmen = 0;
    msg = `你解散了宗门【${z.name}】`;
  } else if (z) { r.zongmen = 0; msg = `你已退出宗门【${z.name}】`; }
  send(s, 'quitzongmenRes', { data: { msg } });
});
on('buffzongmen', (d, s, r) => {
  const z = zongmens.get(int(d.zid)), res = (success, msg) => send(s, 'buffzongmenRes', { data: { success, msg } });
  if (!z || z.cname !== r.name) return res(0, '只有宗门创始人才可以研究宗门增益');
  const err = pay(r, 'diamond', Math.max(0, int(d.price)) || 100);
  if (err) return res(0, err);
  z.buff = pick(Object.keys(BUFFS).filter(b => b !== z.buff));
  res(1, `宗门增益研究成功：${z.buff}`);
});

// ---------------------------------------------------------------- seed data
(function seed() {
  const zs = newRole('zhangsan', '123456');
  zs.lv = 3; zs.exp = 120; zs.coin = 2500;
  const ls = newRole('lisi', '123456');
  Object.assign(ls, { lv: 8, exp: 300, coin: 8000, diamond: 500, points: 300, leichong: 100, wins: 20 });
  for (const g of ls.zbbag.splice(0)) ls.equip[g.buwei] = g;   // lisi wears his starting gear
  ls.skills = [1, 3, 4, 5];
  ls.bag[3] += 2; ls.bag[1] += 5;
  for (const [itemid, num, price] of [[3, 2, 30], [1, 5, 8]]) {
    addItem(ls, itemid, -num);
    listings.push({ mID: nextListing++, seller: ls.userid, itemid, num, price });
  }
  const ww = newRole('wangwu', '123456');   // the highest level, wearing only a belt: tops the level ranking, not the power one
  Object.assign(ww, { lv: 9, exp: 500, coin: 5000 });
  ww.equip = { 4: makeGear(7, 0, { owner: ww.userid }) };
  const z = { zID: nextZong++, name: '青云门', cname: 'lisi', buff: '攻击+5%', price: 50 };
  zongmens.set(z.zID, z);
  ls.zongmen = z.zID;
})();

setInterval(() => { for (const r of roles.values()) if (r.tili < 100) r.tili = Math.min(100, r.tili + 5); }, 60000).unref();
let newsIndex = 0;
setInterval(() => news(NEWS[newsIndex++ % NEWS.length]), 20000).unref();

httpServer.listen(PORT, HOST, () => console.log(`stand-in game server on http://${HOST}:${PORT} (server list at /, socket.io at /socket.io/)`));
