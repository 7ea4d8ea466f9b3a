/* Stand-in for the native shogi engine ShogiDXEngine that the game calls through DllImport
 * (src/GameExtern/ShogiDXLib.cs), written from its callers. One engine state: the position, the record,
 * the rules, the move texts (cp932) and a small alpha-beta search for the CPU, hints and evaluation.
 * Opening book and pattern files are accepted and not read.
 *
 * Values shared with the C# side (notes/common.md):
 *   SS_DOWN 0 (sente, bottom, codes < 128), SS_UP 1, MASK_GOTE 128; kinds 1 FU 2 KY 3 KE 4 GI 5 KI 6 KA 7 HI 8 OU,
 *   promoted +8. Square = row*16 + col (row 1..9 top to bottom, col 1..9 left to right; suji = 10 - col).
 *   SS_KIFU_ONLY 0, SS_KIFU_NUM 1; SS_INIT_KIFU 0, SS_DEL_KIFU 1; SS_REPLAY_START -10000, SS_REPLAY_END 10000;
 *   SS_ENGINE_NORM 0; SS_NO_JOSEKI 0, SS_USE_JOSEKI 1, SS_NO_PATTERN 0, SS_USE_PATTERN 1; SS_EDIT_POS_BOARD 256;
 *   SS_TEAIHATU_HIRATE 0 (handicaps 0..7). Status 0 idle, 1 stop/replay, 2 in game, 3 board edit, 4.
 *   Move int[11] = MOVE field order: nSrcPos nDstPos nNaru nSrcKind nDstKind nTime nProperty nFrequency nRating
 *   nMode byType. MOVE byte image 41 bytes, PLAY_SETTING 84 bytes (21 int32).
 *   SS_GetMove: 0 with a move, -1 without; thinkRet 0 move, 1 resign, 2 sennichite, 3 perpetual check.
 *   SS_CheckMoveable(2): 0 no promotion, 1 promotion optional, 2 promotion forced, -1 illegal.
 *   SS_CheckBeforeThink: -1 none, 0 TUMI, 1 UTIFU_TUMI, 2 SENNICHITE, 3 CONTINUE_OUTE, 4 KIFU_NUM_OVER.
 *   SS_CheckBoard: 0 ok, -1 in check, -2 dead piece, -3 nifu, -7 board error, -8 no king.
 *   Display orientation (rotated: square -> 170 - square, code ^ 0x80, stands swapped): GetBoard, GetLastMove,
 *   GetKikiBoard, CheckMoveable(2), PlayEditMove, PlayMove with bEnableRotate, GetMove, hint and best/worst moves,
 *   GetContinueOuteTurn, SetTurn (board edit only). Standard: kifu moves, Get/SetIniBoard, GetTurn, SetIniTurn,
 *   SetKifuMove. SS_GetSituation: sente's view, pawn = 100, mate = +-30000. */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdatomic.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define SS_DOWN 0
#define SS_UP 1
#define MASK_GOTE 128
#define SS_KIFU_ONLY 0
#define SS_KIFU_NUM 1
#define SS_INIT_KIFU 0
#define SS_DEL_KIFU 1
#define SS_REPLAY_START (-10000)
#define SS_REPLAY_END 10000
#define SS_ENGINE_NORM 0
#define SS_EDIT_POS_BOARD 256
#define SS_TEAIHATU_HIRATE 0
#define MAXK 400
#define MATE 30000
#define MAXMV 1024
enum { FU = 1, KY, KE, GI, KI, KA, HI, OU, UM = 14, RY = 15 };
enum { R_NONE = -1, R_TUMI, R_UTIFU_TUMI, R_SENNICHITE, R_CONTINUE_OUTE, R_KIFU_NUM_OVER };

typedef struct { unsigned char b[256], hand[2][8], king[2], turn; } Pos;
typedef struct { unsigned char src, dst, pc, cap, naru; } Mv; /* src 255 = drop; pc = code before the move */
typedef struct { int v[10]; unsigned char type; } MOVE;
typedef struct { Mv m; int sc; } Rank;
typedef struct { Pos p; uint64_t hist[MAXK + 1]; unsigned char tur[MAXK + 1], chk[MAXK + 1]; int pos, level, rnd; } Snap;
typedef struct { double deadline; long nodes; int abort, qmax, stoppable; } Ctx;

#define SIDE(c) (((c) & 0x80) ? SS_UP : SS_DOWN)
#define SM(s) ((s) ? 0x80 : 0)
static const int DIR[8] = { -17, -16, -15, -1, 1, 15, 16, 17 };
static const unsigned char STEP[16] = { 0, 0x02, 0, 0, 0xA7, 0x5F, 0, 0, 0xFF, 0x5F, 0x5F, 0x5F, 0x5F, 0, 0x5A, 0xA5 };
static const unsigned char SLIDE[16] = { 0, 0, 0x02, 0, 0, 0, 0xA5, 0x5A, 0, 0, 0, 0, 0, 0, 0xA5, 0x5A };
static const int VAL[16] = { 0, 100, 300, 350, 500, 550, 800, 1000, 0, 550, 550, 550, 550, 0, 1100, 1300 };
static const int HVAL[8] = { 0, 110, 330, 380, 550, 600, 880, 1100 };
static const int MAXN[8] = { 0, 18, 4, 4, 4, 4, 2, 2 };

static struct {
	Pos cur, ini;
	MOVE kifu[MAXK], res;
	int n, pos, hasRes;
	uint64_t hist[MAXK + 1];
	unsigned char tur[MAXK + 1], chk[MAXK + 1];
	int status, playmode, rotated, engineType, gameType, roomFlag, kaiseki, dojoFuri, contTurn;
	int info[21];
	int done, ret, hasMove, sit, nhint, nbw;
	Mv best;
	Rank hint[3], bw[3];
} G;
static pthread_mutex_t mtx = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;
static atomic_int g_stop, g_thinking;
static pthread_t g_thr;
static int g_thrLive;
static Snap g_snap;
static uint64_t ZB[256][32], ZH[2][8][20], ZT, g_seed = 88172645463325252ULL;
#define LOCK pthread_mutex_lock(&mtx)
#define UNLOCK pthread_mutex_unlock(&mtx)

/* ---- board basics ---- */
static int onb(int sq) { return sq >= 0x11 && sq <= 0x99 && (sq & 15) >= 1 && (sq & 15) <= 9; }
static int rrow(int s, int sq) { return s == SS_DOWN ? sq >> 4 : 10 - (sq >> 4); }
static int base(int k) { return k > 8 ? k - 8 : k; }
static int canpro(int k) { return k >= 1 && k <= 7 && k != KI; }
static int rsq(int sq) { return onb(sq) ? 170 - sq : sq; }
static int rcode(int c) { return c ? c ^ 0x80 : 0; }
static uint64_t rnd64(void) { g_seed ^= g_seed << 13; g_seed ^= g_seed >> 7; g_seed ^= g_seed << 17; return g_seed; }

static int attackers(const Pos *p, int sq, int s, int all)
{
	int n = 0, sg = s == SS_DOWN ? 1 : -1, i, a, c;
	for (i = 0; i < 8; i++) {
		int d = DIR[i] * sg;
		a = sq - d;
		if (!onb(a)) continue;
		if ((c = p->b[a])) {
			if (SIDE(c) == s && ((STEP[c & 15] | SLIDE[c & 15]) >> i & 1)) { n++; if (!all) return 1; }
			continue;
		}
		for (a -= d; onb(a); a -= d)
			if ((c = p->b[a])) {
				if (SIDE(c) == s && (SLIDE[c & 15] >> i & 1)) { n++; if (!all) return 1; }
				break;
			}
	}
	for (i = 0; i < 2; i++) {
		a = sq - (i ? -31 : -33) * sg;
		if (onb(a) && p->b[a] == (KE | SM(s))) { n++; if (!all) return 1; }
	}
	return n;
}
static int in_check(const Pos *p, int s) { return p->king[s] && attackers(p, p->king[s], !s, 0); }

static void find_kings(Pos *p)
{
	p->king[0] = p->king[1] = 0;
	for (int sq = 0x11; sq <= 0x99; sq++)
		if (onb(sq) && (p->b[sq] & 15) == OU) p->king[SIDE(p->b[sq])] = sq;
}

static void make(Pos *p, const Mv *m)
{
	int s = SIDE(m->pc), c;
	if (m->src == 255) {
		p->b[m->dst] = m->pc;
		if (p->hand[s][m->pc & 15]) p->hand[s][m->pc & 15]--;
	} else {
		c = p->b[m->dst];
		if (c && (c & 15) != OU) p->hand[s][base(c & 15)]++;
		if ((c & 15) == OU) p->king[!s] = 0;
		p->b[m->dst] = m->pc + (m->naru ? 8 : 0);
		p->b[m->src] = 0;
		if ((m->pc & 15) == OU) p->king[s] = m->dst;
	}
	p->turn = !s;
}

/* mode 0: every variant; 1: search (no pointless non-promotion of FU/KA/HI); 2: captures only */
static int add(const Pos *p, Mv *o, int n, int src, int dst, int mode)
{
	int c = p->b[src], s = SIDE(c), k = c & 15, cap = p->b[dst], r = rrow(s, dst);
	int pro = canpro(k) && (rrow(s, src) <= 3 || r <= 3);
	int forced = ((k == FU || k == KY) && r == 1) || (k == KE && r <= 2);
	if (mode == 2 && !cap) return n;
	if (pro) o[n++] = (Mv){ src, dst, c, cap, 1 };
	if (!forced && !(pro && mode && (k == FU || k == KA || k == HI))) o[n++] = (Mv){ src, dst, c, cap, 0 };
	return n;
}

static int gen(const Pos *p, Mv *o, int mode)
{
	int s = p->turn, sg = s ? -1 : 1, n = 0, sq, i, k, t;
	for (sq = 0x11; sq <= 0x99; sq++) {
		int c = p->b[sq];
		if (!c || SIDE(c) != s || !onb(sq)) continue;
		k = c & 15;
		for (i = 0; i < 8; i++) {
			int d = DIR[i] * sg;
			if (STEP[k] >> i & 1) {
				t = sq + d;
				if (onb(t) && (!p->b[t] || SIDE(p->b[t]) != s)) n = add(p, o, n, sq, t, mode);
			}
			if (SLIDE[k] >> i & 1)
				for (t = sq + d; onb(t); t += d) {
					if (p->b[t] && SIDE(p->b[t]) == s) break;
					n = add(p, o, n, sq, t, mode);
					if (p->b[t]) break;
				}
		}
		if (k == KE)
			for (i = 0; i < 2; i++) {
				t = sq + (i ? -31 : -33) * sg;
				if (onb(t) && (!p->b[t] || SIDE(p->b[t]) != s)) n = add(p, o, n, sq, t, mode);
			}
	}
	if (mode == 2) return n;
	for (k = 1; k <= 7; k++) {
		int cols = 0;
		if (!p->hand[s][k]) continue;
		if (k == FU)
			for (sq = 0x11; sq <= 0x99; sq++)
				if (onb(sq) && p->b[sq] == (FU | SM(s))) cols |= 1 << (sq & 15);
		for (sq = 0x11; sq <= 0x99; sq++) {
			int r = rrow(s, sq);
			if (!onb(sq) || p->b[sq] || ((k == FU || k == KY) && r == 1) || (k == KE && r <= 2)) continue;
			if (k == FU && (cols >> (sq & 15) & 1)) continue;
			o[n++] = (Mv){ 255, sq, k | SM(s), 0, 0 };
		}
	}
	return n;
}

static int has_legal(const Pos *p)
{
	Mv o[MAXMV];
	Pos q;
	int n = gen(p, o, 1), s = p->turn;
	for (int i = 0; i < n; i++) {
		q = *p;
		make(&q, &o[i]);
		if (!in_check(&q, s)) return 1;
	}
	return 0;
}

/* plays m on a copy; 0 when it leaves the king in check or is a pawn-drop mate */
static int legal(const Pos *p, const Mv *m, Pos *q)
{
	int s = p->turn, ek;
	*q = *p;
	make(q, m);
	if (in_check(q, s)) return 0;
	if (m->src == 255 && (m->pc & 15) == FU) {
		ek = q->king[!s];
		if (ek && ek == m->dst + (s ? 16 : -16) && !has_legal(q)) return 0;
	}
	return 1;
}

static int gen_legal(const Pos *p, Mv *o, int mode)
{
	Pos q;
	int n = gen(p, o, mode), k = 0;
	for (int i = 0; i < n; i++)
		if (legal(p, &o[i], &q)) o[k++] = o[i];
	return k;
}

static uint64_t hash(const Pos *p)
{
	uint64_t h = p->turn ? ZT : 0;
	for (int sq = 0x11; sq <= 0x99; sq++)
		if (onb(sq) && p->b[sq]) h ^= ZB[sq][(p->b[sq] & 15) | (p->b[sq] & 0x80 ? 16 : 0)];
	for (int s = 0; s < 2; s++)
		for (int k = 1; k < 8; k++) h ^= ZH[s][k][p->hand[s][k] < 20 ? p->hand[s][k] : 19];
	return h;
}

static void setup(Pos *p, int teai)
{
	static const unsigned char BACK[10] = { 0, KY, KE, GI, KI, OU, KI, GI, KE, KY };
	static const unsigned char DROP[8][7] = { { 0 }, { 0x19 }, { 0x28 }, { 0x22 }, { 0x22, 0x19 }, { 0x22, 0x28 },
		{ 0x22, 0x28, 0x11, 0x19 }, { 0x22, 0x28, 0x11, 0x19, 0x12, 0x18 } };
	memset(p, 0, sizeof *p);
	for (int c = 1; c <= 9; c++) {
		p->b[0x10 + c] = BACK[c] | 0x80;
		p->b[0x30 + c] = FU | 0x80;
		p->b[0x70 + c] = FU;
		p->b[0x90 + c] = BACK[c];
	}
	p->b[0x22] = HI | 0x80; p->b[0x28] = KA | 0x80; p->b[0x82] = KA; p->b[0x88] = HI;
	if (teai > 0 && teai < 8)
		for (int i = 0; i < 7 && DROP[teai][i]; i++) p->b[DROP[teai][i]] = 0;
	p->turn = teai > 0 && teai < 8 ? SS_UP : SS_DOWN;
	find_kings(p);
}

/* ---- record ---- */
static void mv_load(MOVE *m, const unsigned char *b) { memcpy(m->v, b, 40); m->type = b[40]; }
static void mv_store(const MOVE *m, unsigned char *b) { memcpy(b, m->v, 40); b[40] = m->type; }
static void arr_load(MOVE *m, const int *a) { memcpy(m->v, a, 40); m->type = (unsigned char)a[10]; }
static void rot_move(int *v)
{
	if (!onb(v[1])) return;
	v[0] = rsq(v[0]); v[1] = rsq(v[1]); v[3] = rcode(v[3]); v[4] = rcode(v[4]);
}
static void mv_arr(const Mv *m, int *a, int rot)
{
	memset(a, 0, 11 * sizeof(int));
	if (!m->dst) return;
	a[0] = m->src; a[1] = m->dst; a[2] = m->naru ? 8 : 0; a[3] = m->pc; a[4] = m->cap;
	if (rot) rot_move(a);
}

/* the move of a kifu entry on position p */
static int to_mv(const Pos *p, const int *v, Mv *m)
{
	int src = v[0], dst = v[1], k = v[3] & 15;
	if (!onb(dst)) return 0;
	if (onb(src)) {
		if (!p->b[src]) return 0;
		*m = (Mv){ src, dst, p->b[src], p->b[dst], v[2] != 0 && canpro(p->b[src] & 15) };
		return 1;
	}
	if (k < 1 || k > 7) return 0;
	*m = (Mv){ 255, dst, k | (v[3] & 0x80), 0, 0 };
	return 1;
}
static void apply(Pos *p, const MOVE *k)
{
	Mv m;
	if (to_mv(p, k->v, &m)) make(p, &m);
	else p->turn ^= 1;
}
static void note(int i) { G.hist[i] = hash(&G.cur); G.tur[i] = G.cur.turn; G.chk[i] = in_check(&G.cur, G.cur.turn); }
static void rebuild(int p)
{
	if (p > G.n) p = G.n;
	if (p < 0) p = 0;
	G.cur = G.ini;
	note(0);
	for (int i = 0; i < p; i++) { apply(&G.cur, &G.kifu[i]); note(i + 1); }
	G.pos = p;
}
static void reset_kifu(void) { G.n = 0; G.hasRes = 0; rebuild(0); }
static void pos_at(int i, Pos *p)
{
	*p = G.ini;
	for (int j = 0; j < i && j < G.n; j++) apply(p, &G.kifu[j]);
}

/* 0 none, 1 sennichite, 2 perpetual check (checker in *who) over plies 0..p of hist */
static int repetition(const uint64_t *hist, const unsigned char *tur, const unsigned char *chk, int p, int *who)
{
	int cnt = 0, f = p, x, j;
	for (int i = p; i >= 0; i--)
		if (hist[i] == hist[p]) { cnt++; f = i; }
	if (cnt < 4) return 0;
	for (x = 0; x < 2; x++) {
		for (j = f + 1; j <= p; j++)
			if (tur[j] != x && !chk[j]) break;
		if (j > p) { *who = x; return 2; }
	}
	return 1;
}

static int judge(void)
{
	int r;
	if (!has_legal(&G.cur)) {
		if (G.pos > 0 && !onb(G.kifu[G.pos - 1].v[0]) && (G.kifu[G.pos - 1].v[3] & 15) == FU && in_check(&G.cur, G.cur.turn))
			return R_UTIFU_TUMI;
		return R_TUMI;
	}
	r = repetition(G.hist, G.tur, G.chk, G.pos, &G.contTurn);
	if (r) return r == 2 ? R_CONTINUE_OUTE : R_SENNICHITE;
	return G.pos >= MAXK ? R_KIFU_NUM_OVER : R_NONE;
}

static int check_board(const Pos *p)
{
	int kings[2] = { 0, 0 }, cnt[8] = { 0 }, pawns[2][10] = { { 0 } }, sq, c, k, s;
	for (sq = 0x11; sq <= 0x99; sq++) {
		if (!onb(sq) || !(c = p->b[sq])) continue;
		k = c & 15; s = SIDE(c);
		if (!k || k == 13 || (c & 0x70)) return -7;
		if (k == OU) kings[s]++;
		else cnt[base(k)]++;
		if (k == FU) pawns[s][sq & 15]++;
	}
	if (!kings[0] || !kings[1]) return -8;
	for (k = 1; k < 8; k++)
		if (cnt[k] + p->hand[0][k] + p->hand[1][k] > MAXN[k]) return -7;
	if (kings[0] > 1 || kings[1] > 1) return -7;
	for (s = 0; s < 2; s++)
		for (c = 1; c <= 9; c++)
			if (pawns[s][c] > 1) return -3;
	for (sq = 0x11; sq <= 0x99; sq++) {
		if (!onb(sq) || !(c = p->b[sq])) continue;
		k = c & 15; s = SIDE(c);
		if (((k == FU || k == KY) && rrow(s, sq) == 1) || (k == KE && rrow(s, sq) <= 2)) return -2;
	}
	return in_check(p, !p->turn) ? -1 : 0;
}

static void disp(const Pos *p, Pos *d)
{
	if (!G.rotated) { *d = *p; return; }
	memset(d, 0, sizeof *d);
	for (int sq = 0x11; sq <= 0x99; sq++)
		if (onb(sq)) d->b[170 - sq] = rcode(p->b[sq]);
	memcpy(d->hand[0], p->hand[1], 8);
	memcpy(d->hand[1], p->hand[0], 8);
	find_kings(d);
	d->turn = !p->turn;
}
static void from_arrays(Pos *p, const int *b, const int *up, const int *dn)
{
	memset(p, 0, sizeof *p);
	for (int sq = 0x11; sq <= 0x99; sq++)
		if (onb(sq) && (b[sq] & 15)) p->b[sq] = b[sq] & 0x8F;
	for (int k = 1; k < 8; k++) {
		p->hand[1][k] = up[k] > 0 && up[k] < 19 ? up[k] : 0;
		p->hand[0][k] = dn[k] > 0 && dn[k] < 19 ? dn[k] : 0;
	}
	find_kings(p);
}
static void to_arrays(const Pos *p, int *b, int *up, int *dn)
{
	for (int i = 0; i < 256; i++) b[i] = onb(i) ? p->b[i] : 0;
	for (int k = 0; k < 8; k++) { up[k] = p->hand[1][k]; dn[k] = p->hand[0][k]; }
}

/* 0/1/2 as promotion none/optional/forced, -1 illegal */
static int check_move(Pos *p, int src, int dst, int kind, int ote)
{
	Mv o[MAXMV];
	Pos q;
	int n, s, pro = 0, non = 0;
	if (!onb(dst)) return -1;
	if (onb(src)) {
		if (!p->b[src]) return -1;
		s = SIDE(p->b[src]);
	} else {
		s = SIDE(kind);
		if ((kind & 15) < 1 || (kind & 15) > 7 || !p->hand[s][kind & 15]) return -1;
	}
	p->turn = s;
	n = gen(p, o, 0);
	for (int i = 0; i < n; i++) {
		if (o[i].dst != dst || (onb(src) ? o[i].src != src : o[i].src != 255 || (o[i].pc & 15) != (kind & 15))) continue;
		if (ote && !legal(p, &o[i], &q)) continue;
		if (o[i].naru) pro = 1;
		else non = 1;
	}
	return pro ? (non ? 1 : 2) : (non ? 0 : -1);
}

/* ---- move texts (cp932) ---- */
static const char *KN[16] = { "", "\x95\xe0", "\x8d\x81", "\x8c\x6a", "\x8b\xe2", "\x8b\xe0", "\x8a\x70", "\x94\xf2",
	"\x8b\xca", "\x82\xc6", "\x90\xac\x8d\x81", "\x90\xac\x8c\x6a", "\x90\xac\x8b\xe2", "", "\x94\x6e", "\x97\xb4" };
static const char *ZEN[10] = { "", "\x82\x50", "\x82\x51", "\x82\x52", "\x82\x53", "\x82\x54", "\x82\x55", "\x82\x56",
	"\x82\x57", "\x82\x58" };
static const char *KAN[10] = { "", "\x88\xea", "\x93\xf1", "\x8e\x4f", "\x8e\x6c", "\x8c\xdc", "\x98\x5a", "\x8e\xb5",
	"\x94\xaa", "\x8b\xe3" };
#define T_SENTE "\x81\xa3"
#define T_GOTE "\x81\xa2"
#define T_DOU "\x93\xaf"
#define T_SPACE "\x81\x40"
#define T_NARI "\x90\xac"
#define T_FUNARI "\x95\x73\x90\xac"
#define T_UTSU "\x91\xc5"
#define T_MIGI "\x89\x45"
#define T_HIDARI "\x8d\xb6"
#define T_SUGU "\x92\xbc"
#define T_UE "\x8f\xe3"
#define T_HIKI "\x88\xf8"
#define T_YORU "\x8a\xf1"

static void cat(char *d, const char *s)
{
	size_t l = strlen(d);
	if (l + strlen(s) < 99) strcpy(d + l, s);
}
static int fwd(int s, int from, int to) { return rrow(s, from) - rrow(s, to); }
static int rx(int s, int sq) { return s == SS_DOWN ? (sq & 15) : 10 - (sq & 15); }
static int cls(int v) { return v > 0 ? 1 : v < 0 ? -1 : 0; }

/* 右左直上引寄 when another piece of the same kind can also reach the square */
static const char *marks(const Pos *p, const Mv *m)
{
	Mv o[MAXMV];
	Pos q = *p, r;
	int s = SIDE(m->pc), k = m->pc & 15, n, mc = cls(fwd(s, m->src, m->dst)), others = 0, same = 0, gt = 1, lt = 1;
	q.turn = s;
	n = gen(&q, o, 0);
	for (int i = 0; i < n; i++) {
		if (o[i].src == 255 || o[i].src == m->src || o[i].dst != m->dst || o[i].pc != m->pc || o[i].naru) continue;
		if (!legal(&q, &o[i], &r)) continue;
		others++;
		if (cls(fwd(s, o[i].src, m->dst)) != mc) continue;
		same++;
		if (rx(s, o[i].src) >= rx(s, m->src)) gt = 0;
		if (rx(s, o[i].src) <= rx(s, m->src)) lt = 0;
	}
	if (!others) return "";
	if (same) {
		if (mc > 0 && (m->src & 15) == (m->dst & 15) && k != UM && k != RY) return T_SUGU;
		if (gt) return T_MIGI;
		if (lt) return T_HIDARI;
	}
	return mc > 0 ? T_UE : mc < 0 ? T_HIKI : T_YORU;
}

/* line = mark + body; body without the mark */
static void move_text(const Pos *p, const Mv *m, int prevDst, char *line, char *body)
{
	int s = SIDE(m->pc), k = m->pc & 15;
	char t[100] = "";
	if (m->dst == prevDst) {
		cat(t, T_DOU);
		if (strlen(KN[k]) == 2) cat(t, T_SPACE);
	} else {
		cat(t, ZEN[10 - (m->dst & 15)]);
		cat(t, KAN[m->dst >> 4]);
	}
	cat(t, KN[k]);
	if (m->src == 255) cat(t, T_UTSU);
	else {
		cat(t, marks(p, m));
		if (canpro(k) && (rrow(s, m->src) <= 3 || rrow(s, m->dst) <= 3)) cat(t, m->naru ? T_NARI : T_FUNARI);
	}
	if (body) strcpy(body, t);
	if (line) { strcpy(line, s == SS_DOWN ? T_SENTE : T_GOTE); cat(line, t); }
}

/* text of kifu entry n (1-based); 0 when there is none */
static int kifu_text(int n, char *line, char *body, char *who)
{
	Pos p;
	Mv m;
	if (n < 1 || n > G.n) return 0;
	pos_at(n - 1, &p);
	if (!to_mv(&p, G.kifu[n - 1].v, &m)) return 0;
	move_text(&p, &m, n > 1 && onb(G.kifu[n - 2].v[1]) ? G.kifu[n - 2].v[1] : -1, line, body);
	if (who) strcpy(who, SIDE(m.pc) == SS_DOWN ? T_SENTE : T_GOTE);
	return 1;
}

/* ---- search ---- */
static double now(void)
{
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	return t.tv_sec + t.tv_nsec * 1e-9;
}
static int tick(Ctx *c)
{
	if ((++c->nodes & 1023) == 0 && c->stoppable && (atomic_load(&g_stop) || now() > c->deadline)) c->abort = 1;
	return c->abort;
}

static int eval(const Pos *p)
{
	int e = 0, sq, c, k, s, v, i, a;
	for (sq = 0x11; sq <= 0x99; sq++) {
		if (!onb(sq) || !(c = p->b[sq])) continue;
		k = c & 15; s = SIDE(c); v = VAL[k];
		if (k == FU || k == GI || k == KE) v += (9 - rrow(s, sq)) * 4;
		if (k == OU) {
			for (i = 0; i < 8; i++) {
				a = sq + DIR[i];
				if (onb(a) && p->b[a] && SIDE(p->b[a]) == s && ((p->b[a] & 15) == KI || (p->b[a] & 15) == GI)) v += 15;
			}
			if (rrow(s, sq) < 7) v -= 30;
		}
		e += s == SS_DOWN ? v : -v;
	}
	for (k = 1; k < 8; k++) e += HVAL[k] * (p->hand[0][k] - p->hand[1][k]);
	return p->turn == SS_DOWN ? e : -e;
}

static void order(Mv *o, int n)
{
	int key[MAXMV], i, j, f = 0;
	for (i = 0; i < n; i++) {
		int kv = (o[i].cap ? VAL[o[i].cap & 15] * 16 - VAL[o[i].pc & 15] / 8 + 20000 : 0) + (o[i].naru ? 500 : 0);
		if (kv) {
			Mv t = o[f]; o[f] = o[i]; o[i] = t;
			key[f++] = kv;
		}
	}
	for (i = 1; i < f; i++)
		for (j = i; j > 0 && key[j] > key[j - 1]; j--) {
			Mv t = o[j]; o[j] = o[j - 1]; o[j - 1] = t;
			int kt = key[j]; key[j] = key[j - 1]; key[j - 1] = kt;
		}
}

static int qs(Ctx *c, const Pos *p, int a, int b, int d)
{
	Mv o[MAXMV];
	Pos q;
	int sp = eval(p), n;
	if (tick(c) || sp >= b) return sp;
	if (sp > a) a = sp;
	if (d <= 0) return a;
	n = gen(p, o, 2);
	order(o, n);
	for (int i = 0; i < n; i++) {
		q = *p;
		make(&q, &o[i]);
		if (in_check(&q, p->turn)) continue;
		int v = -qs(c, &q, -b, -a, d - 1);
		if (v >= b) return v;
		if (v > a) a = v;
	}
	return a;
}

static int ab(Ctx *c, const Pos *p, int d, int a, int b, int ply)
{
	Mv o[MAXMV];
	Pos q;
	int n, best = -MATE + ply;
	if (d <= 0) return qs(c, p, a, b, c->qmax);
	if (tick(c)) return 0;
	n = gen(p, o, 1);
	order(o, n);
	for (int i = 0; i < n; i++) {
		if (!legal(p, &o[i], &q)) continue;
		int v = -ab(c, &q, d - 1, -b, -a, ply + 1);
		if (c->abort) return 0;
		if (v > best) {
			best = v;
			if (v > a) a = v;
			if (a >= b) break;
		}
	}
	return best;
}

static int cmp_rank(const void *x, const void *y) { return ((const Rank *)y)->sc - ((const Rank *)x)->sc; }

/* ranks the legal moves of s->p, best first; full = exact score for each move (hints) */
static int root(Snap *s, Rank *r, int full)
{
	static Mv o[MAXMV];
	static Pos kids[MAXMV];
	static unsigned char fixed[MAXMV];
	static pthread_mutex_t rm = PTHREAD_MUTEX_INITIALIZER;
	Ctx c = { 0 };
	int n, i, d, lv = s->level < 1 ? 1 : s->level > 16 ? 16 : s->level, maxd, mate = 0, who;
	int sc[MAXMV], ord[MAXMV];
	pthread_mutex_lock(&rm);
	n = gen_legal(&s->p, o, 1);
	maxd = lv <= 2 ? 1 : lv <= 5 ? 2 : lv <= 9 ? 3 : lv <= 12 ? 4 : lv <= 14 ? 5 : 6;
	if (full && maxd > 3) maxd = 3;
	c.qmax = lv <= 2 ? 0 : lv <= 6 ? 2 : lv <= 12 ? 4 : 6;
	c.deadline = now() + 0.2 + lv * 0.08;
	for (i = 0; i < n; i++) {
		kids[i] = s->p;
		make(&kids[i], &o[i]);
		fixed[i] = 0;
		r[i].m = o[i];
		r[i].sc = sc[i] = 0;
		if (!has_legal(&kids[i])) { r[i].sc = MATE - 1; fixed[i] = 1; mate = 1; continue; }
		if (s->pos < MAXK) {
			s->hist[s->pos + 1] = hash(&kids[i]);
			s->tur[s->pos + 1] = kids[i].turn;
			s->chk[s->pos + 1] = in_check(&kids[i], kids[i].turn);
			int rep = repetition(s->hist, s->tur, s->chk, s->pos + 1, &who);
			if (rep) { r[i].sc = rep == 2 ? -MATE / 2 : 0; fixed[i] = 1; }
		}
	}
	for (i = 0; i < n; i++) ord[i] = i;
	for (d = 1; d <= maxd && !mate && n; d++) {
		int a = -MATE - 1, abort = 0, j;
		c.stoppable = d > 1;
		for (j = 0; j < n && !abort; j++) {
			if (fixed[i = ord[j]]) continue;
			int v = -ab(&c, &kids[i], d - 1, -MATE - 1, full ? MATE + 1 : -a, 1);
			if (c.abort) abort = 1;
			else if (v > a || full) { sc[i] = v; if (v > a) a = v; }
			else sc[i] = v < a - 20 ? v : a - 20; /* fail-low: only a bound */
		}
		if (abort) break;
		for (i = 0; i < n; i++)
			if (!fixed[i]) r[i].sc = sc[i];
		for (i = 1; i < n; i++)
			for (j = i; j > 0 && r[ord[j]].sc > r[ord[j - 1]].sc; j--) { int t = ord[j]; ord[j] = ord[j - 1]; ord[j - 1] = t; }
	}
	for (i = 0; i < n; i++)
		if (!fixed[i] && lv < 9 && r[i].sc > -MATE + 1000 && r[i].sc < MATE - 1000)
			r[i].sc += (int)(rnd64() % ((9 - lv) * 40 + 1)) - (9 - lv) * 20;
	pthread_mutex_unlock(&rm);
	qsort(r, n, sizeof *r, cmp_rank);
	if (s->rnd > 0 && n > 1) {
		int k = 1;
		while (k < n && r[k].sc >= r[0].sc - 15 && r[0].sc < MATE - 1000) k++;
		k = (int)(rnd64() % k);
		Rank t = r[0]; r[0] = r[k]; r[k] = t;
	}
	return n;
}

static void snap(Snap *s, int level)
{
	s->p = G.cur;
	memcpy(s->hist, G.hist, sizeof s->hist);
	memcpy(s->tur, G.tur, sizeof s->tur);
	memcpy(s->chk, G.chk, sizeof s->chk);
	s->pos = G.pos;
	s->level = level;
	s->rnd = G.info[20];
}
static int side_level(void)
{
	int l = G.info[G.cur.turn == SS_UP ? 3 : 4];
	return l < 1 ? 1 : l > 16 ? 16 : l;
}

static void *think_main(void *arg)
{
	Snap *s = arg;
	static Rank r[MAXMV];
	int who, rep = repetition(s->hist, s->tur, s->chk, s->pos, &who), n = rep == 2 ? 0 : root(s, r, 0), ret = 0;
	if (rep == 2) ret = 3;
	else if (!n) ret = 1;
	else {
		Pos q = s->p;
		make(&q, &r[0].m);
		if (s->pos < MAXK) {
			s->hist[s->pos + 1] = hash(&q);
			s->tur[s->pos + 1] = q.turn;
			s->chk[s->pos + 1] = in_check(&q, q.turn);
			if (repetition(s->hist, s->tur, s->chk, s->pos + 1, &who) == 1) ret = 2;
		}
	}
	LOCK;
	if (rep == 2) G.contTurn = who;
	G.ret = ret;
	G.hasMove = n > 0;
	if (n) { G.best = r[0].m; G.sit = s->p.turn == SS_DOWN ? r[0].sc : -r[0].sc; }
	G.done = 1;
	UNLOCK;
	atomic_store(&g_thinking, 0);
	return NULL;
}

static void stop_thread(void)
{
	if (g_thrLive) {
		atomic_store(&g_stop, 1);
		pthread_join(g_thr, NULL);
		g_thrLive = 0;
	}
}

/* ranks the current position into three picks: best, middle, worst */
static int rank3(Rank *out, int level)
{
	static Rank r[MAXMV];
	Snap *s = malloc(sizeof *s);
	int n;
	LOCK;
	snap(s, level);
	UNLOCK;
	atomic_store(&g_stop, 0);
	n = root(s, r, 1);
	free(s);
	if (n) { out[0] = r[0]; out[1] = r[n / 2]; out[2] = r[n - 1]; }
	return n;
}

__attribute__((constructor)) static void init(void)
{
	for (int i = 0; i < 256; i++)
		for (int j = 0; j < 32; j++) ZB[i][j] = rnd64();
	for (int s = 0; s < 2; s++)
		for (int k = 0; k < 8; k++)
			for (int j = 0; j < 20; j++) ZH[s][k][j] = rnd64();
	ZT = rnd64();
	g_seed ^= (uint64_t)time(NULL);
	static const int def[21] = { 1, 0, 0, 1, 1, -2, 0, 0, 0, -2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
	memcpy(G.info, def, sizeof def);
	setup(&G.ini, 0);
	G.ret = -1;
	reset_kifu();
}

/* ================= exports ================= */
void *ConstructEngine(void) { return &G; }
int DeleteEngine(void *e) { stop_thread(); return 0; }
int ReadOtiJongsok(void *e, const unsigned char *path, int len) { return 1; }
int SS_PreReadJongJokFile(void *e, const unsigned char *path, int len, int id) { return 1; }
int SS_ReadJongJokFile(void *e, const unsigned char *path, int len, int id) { return 1; }
int SS_ReadJongJokFile_Dojo(void *e, const unsigned char *data, int len, int id) { return 1; }
int SS_ReadPatternFile(void *e, const unsigned char *data, int len) { return 1; }
int SS_ReadHalfPatternFile(void *e, const unsigned char *data, int len) { return 1; }
void SetGameType(void *e, int t) { G.gameType = t; }
void SS_SetEngineType(void *e, int t) { G.engineType = t; }
int SS_GetEngineType(void *e) { return G.engineType; }
void SetRoomFlag(void *e, int f) { G.roomFlag = f; }
int GetRoomFlag(void *e) { return G.roomFlag != 0; }
void SetKaisekiState(void *e, int f) { G.kaiseki = f; }
void SS_SetDojoFuri(void *e, int f) { G.dojoFuri = f; }
unsigned char SS_GetDojoFuri(void *e) { return (unsigned char)G.dojoFuri; }
void SS_SetEngineKifu(void *e) { }
void SS_SetKikiBoard(void *e) { }
void SS_SetKikiBoard0(void *e) { }
void SS_GetStringFromMove(void *e, const int *mv, char *s) { }
void SS_GetStringFromMove2(void *e, char *s, const int *mv, int n) { }
void SS_GetStringFromMove_JP_C(void *e, unsigned char *s, int cur, int *add, int n) { }
void SS_JongJok_GetCandis(void *e, int *mv) { memset(mv, 0, 11 * sizeof(int)); }

void SS_SetPlayInfo(void *e, const unsigned char *info, int nNewGame)
{
	LOCK;
	memcpy(G.info, info, sizeof G.info);
	if (nNewGame == 1) setup(&G.ini, G.info[2]);
	if (nNewGame) reset_kifu();
	UNLOCK;
}
void SS_GetPlayInfo(void *e, unsigned char *info) { LOCK; memcpy(info, G.info, sizeof G.info); UNLOCK; }
int SS_GetStatus(void *e, int *pm) { LOCK; *pm = G.playmode; int s = G.status; UNLOCK; return s; }
void SS_SetStatus(void *e, int st, int pm, int clear)
{
	LOCK;
	if (st != -1) G.status = st;
	if (pm != -1) G.playmode = pm;
	UNLOCK;
}
int SS_IsRotated(void *e) { return G.rotated ? 1 : 0; }
void SS_RotateBoard(void *e) { LOCK; G.rotated = !G.rotated; UNLOCK; }
void RotateMove(void *e, unsigned char *b)
{
	MOVE m;
	mv_load(&m, b);
	rot_move(m.v);
	mv_store(&m, b);
}
void SS_RotateMove(void *e, int *mv) { rot_move(mv); }
int RotateBoard(void *e, int *b, int *up, int *dn)
{
	int t[256] = { 0 };
	for (int sq = 0x11; sq <= 0x99; sq++)
		if (onb(sq)) t[170 - sq] = rcode(b[sq]);
	for (int sq = 0x11; sq <= 0x99; sq++)
		if (onb(sq)) b[sq] = t[sq];
	for (int k = 0; k < 8; k++) { int x = up[k]; up[k] = dn[k]; dn[k] = x; }
	return 0;
}

void SS_SetIniTurn(void *e, int t)
{
	LOCK;
	G.ini.turn = t == SS_UP;
	if (!G.n) rebuild(0);
	UNLOCK;
}
int SS_GetIniTurn(void *e) { return G.ini.turn; }
void SS_SetTurn(void *e, int t)
{
	LOCK;
	if (!G.n && G.status == 3) { G.ini.turn = G.rotated ? t != SS_UP : t == SS_UP; rebuild(0); }
	UNLOCK;
}
int SS_GetTurn(void *e) { return G.cur.turn; }
int SS_GetCurrentPlayer(void *e) { return G.info[G.cur.turn == SS_UP ? 0 : 1]; }
int SS_GetNextPlayer(void *e) { return G.info[G.cur.turn == SS_UP ? 1 : 0]; }
int SS_IsComPlayer(void *e, int side) { return G.info[side == SS_UP ? 0 : 1] == 1; }

void SS_GetBoard(void *e, int *b, int *up, int *dn, int nStd)
{
	Pos d;
	LOCK;
	if (nStd) d = G.cur;
	else disp(&G.cur, &d);
	UNLOCK;
	to_arrays(&d, b, up, dn);
}
void SS_GetIniBoard(void *e, int *b, int *up, int *dn) { LOCK; to_arrays(&G.ini, b, up, dn); UNLOCK; }
void SS_SetIniBoard(void *e, const int *b, const int *up, const int *dn)
{
	LOCK;
	int t = G.ini.turn;
	from_arrays(&G.ini, b, up, dn);
	G.ini.turn = t;
	reset_kifu();
	UNLOCK;
}
void SS_GetIniBoard2(void *e, int *b, int teai)
{
	Pos p;
	setup(&p, teai);
	for (int i = 0; i < 256; i++) b[i] = onb(i) ? p.b[i] : 0;
}
void SS_SetIniBoard2(void *e, int teai) { LOCK; setup(&G.ini, teai); reset_kifu(); UNLOCK; }
void SS_GetKomaBako(void *e, int *kb)
{
	LOCK;
	for (int k = 0; k < 8; k++) kb[k] = k ? MAXN[k] - G.cur.hand[0][k] - G.cur.hand[1][k] : 0;
	for (int sq = 0x11; sq <= 0x99; sq++)
		if (onb(sq) && G.cur.b[sq] && (G.cur.b[sq] & 15) != OU) kb[base(G.cur.b[sq] & 15)]--;
	UNLOCK;
}
int SS_GetBoardStatus(void *e, int *b)
{
	LOCK;
	for (int i = 0; i < 256; i++) b[i] = onb(i) ? G.cur.b[i] : 0;
	int r = check_board(&G.cur);
	UNLOCK;
	return r;
}
void GetHashFromBoard(void *e, const int *b, const int *dai, unsigned int *h)
{
	uint32_t x = 2166136261u;
	for (int i = 0; i < 256; i++) x = (x ^ (uint32_t)(onb(i) ? b[i] : 0)) * 16777619u;
	for (int k = 0; k < 8; k++) x = (x ^ (uint32_t)dai[k]) * 16777619u;
	h[0] = x;
}

void SS_GetKikiBoard(void *e, int *k)
{
	LOCK;
	memset(k, 0, 256 * sizeof(int));
	for (int sq = 0x11; sq <= 0x99; sq++) {
		if (!onb(sq)) continue;
		int dn = attackers(&G.cur, sq, SS_DOWN, 1), up = attackers(&G.cur, sq, SS_UP, 1);
		k[G.rotated ? 170 - sq : sq] = (dn > 15 ? 15 : dn) << 4 | (up > 15 ? 15 : up);
	}
	UNLOCK;
}

int SS_CheckMoveable(void *e, const int *b, const int *up, const int *dn, int src, int dst, int kind)
{
	Pos p;
	from_arrays(&p, b, up, dn);
	return check_move(&p, src, dst, kind, 1);
}
int SS_CheckMoveable2(void *e, int src, int dst, int kind, int bOteCheck)
{
	Pos p;
	LOCK;
	disp(&G.cur, &p);
	UNLOCK;
	return check_move(&p, src, dst, kind, bOteCheck);
}
int SS_CheckOute(void *e) { LOCK; int r = in_check(&G.cur, G.cur.turn); UNLOCK; return r; }
int SS_CheckBoard(void *e, int mode) { LOCK; int r = check_board(&G.cur); UNLOCK; return r; }
void SS_CheckBeforeThink(void *e, int dnTime, int upTime, int *res) { LOCK; *res = judge(); UNLOCK; }
int SS_BeforeThink(void *e, int dnTime, int upTime, int *res) { SS_CheckBeforeThink(e, dnTime, upTime, res); return *res; }
int CheckContinueOute(void *e, int start)
{
	int w;
	LOCK;
	int r = repetition(G.hist, G.tur, G.chk, G.pos, &w) == 2;
	if (r) G.contTurn = w;
	UNLOCK;
	return r;
}
int SS_CheckSennichite(void *e)
{
	int w;
	LOCK;
	int r = repetition(G.hist, G.tur, G.chk, G.pos, &w) != 0;
	UNLOCK;
	return r;
}
int SS_GetContinueOuteTurn(void *e) { return G.rotated ? !G.contTurn : G.contTurn; }
int SS_GetContinueOutePlayer(void *e) { return G.info[G.contTurn == SS_UP ? 0 : 1]; }

void SS_PlayEditMove(void *e, const int *mv)
{
	int sf = mv[0] & 0x700, df = mv[1] & 0x700, s = mv[0] & 0xFF, d = mv[1] & 0xFF, c, side, k;
	Pos *p = &G.cur, keep;
	LOCK;
	if (G.rotated) {
		s = sf == 0x100 ? rsq(s) : s;
		d = df == 0x100 ? rsq(d) : d;
		sf = sf == 0x200 ? 0x400 : sf == 0x400 ? 0x200 : sf;
		df = df == 0x200 ? 0x400 : df == 0x400 ? 0x200 : df;
	}
	keep = *p;
	if (sf == 0x100 && onb(s) && p->b[s]) {
		c = p->b[s];
		if (df == 0x100 && d == s) {
			k = c & 15;
			p->b[s] = canpro(k) ? c + 8 : k > 8 ? base(k) | SM(!SIDE(c)) : k == OU ? c : c ^ 0x80;
			goto done;
		}
		p->b[s] = 0;
	} else if ((sf == 0x200 || sf == 0x400) && (k = mv[3] & 15) >= 1 && k <= 7 && p->hand[side = sf == 0x200][k]) {
		c = k | SM(side);
		p->hand[side][k]--;
	} else goto out;
	if (df == 0x100 && onb(d)) {
		int o = p->b[d];
		if ((o & 15) == OU) { *p = keep; goto out; }
		if (o) p->hand[SIDE(c)][base(o & 15)]++;
		p->b[d] = c;
	} else if (df == 0x200 || df == 0x400) {
		if ((c & 15) == OU) { *p = keep; goto out; }
		p->hand[df == 0x200][base(c & 15)]++;
	}
done:
	find_kings(p);
	int t = G.cur.turn;
	G.ini = G.cur;
	G.ini.turn = t;
	reset_kifu();
out:
	UNLOCK;
}

void SS_PlayMove(void *e, unsigned char *buf, int bUpdateKiki, int bEnableRotate)
{
	MOVE m;
	Mv x;
	int rot;
	mv_load(&m, buf);
	LOCK;
	rot = bEnableRotate && G.rotated;
	if (rot) rot_move(m.v);
	if (!onb(m.v[1])) {
		G.n = G.pos;
		G.hasRes = 1;
		G.res = m;
	} else if (G.pos < MAXK) {
		if (to_mv(&G.cur, m.v, &x)) {
			if (x.src == 255) m.v[0] = 255;
			m.v[2] = x.naru ? 8 : 0;
			m.v[3] = x.pc;
			m.v[4] = x.cap;
			make(&G.cur, &x);
		} else G.cur.turn ^= 1;
		G.n = G.pos;
		G.hasRes = 0;
		G.kifu[G.n++] = m;
		note(++G.pos);
	}
	if (rot) rot_move(m.v);
	UNLOCK;
	mv_store(&m, buf);
}
void SS_GetLastMove(void *e, unsigned char *buf, int nStd)
{
	MOVE m = { { 0 }, 0 };
	LOCK;
	if (G.pos > 0) m = G.kifu[G.pos - 1];
	if (!nStd && G.rotated) rot_move(m.v);
	UNLOCK;
	mv_store(&m, buf);
}
void SS_GetKifuMove(void *e, unsigned char *buf, int n, int nStd, int nType)
{
	MOVE m = { { 0 }, 0 };
	LOCK;
	if (n >= 1 && n <= G.n) m = G.kifu[n - 1];
	else if (n == G.n + 1 && G.hasRes) m = G.res;
	UNLOCK;
	mv_store(&m, buf);
}
void SS_SetKifuMove(void *e, int n, const int *mv)
{
	LOCK;
	if (n >= 1 && n <= G.n) arr_load(&G.kifu[n - 1], mv);
	else if (n == G.n + 1 && n <= MAXK) arr_load(&G.kifu[G.n++], mv);
	rebuild(G.pos);
	UNLOCK;
}
int SS_GetCurrentPos(void *e, int t) { return G.pos; }
int SS_GetKifuSize(void *e, int mod) { LOCK; int r = G.n + (mod == SS_KIFU_NUM && G.hasRes); UNLOCK; return r; }
void SS_InitMoveKifu(void *e, int mode, int last)
{
	LOCK;
	if (mode == SS_INIT_KIFU) reset_kifu();
	else {
		int keep = last < 0 || last > G.n ? (last < 0 ? G.pos : G.n) : last;
		G.n = keep;
		G.hasRes = 0;
		if (G.pos > keep) rebuild(keep);
	}
	UNLOCK;
}
int SS_Replay(void *e, int n) { LOCK; rebuild(n); int r = G.pos; UNLOCK; return r; }
int SS_Replay_Rel(void *e, int d)
{
	LOCK;
	int p = G.pos + (d < -MAXK - 1 ? -MAXK - 1 : d > MAXK + 1 ? MAXK + 1 : d);
	rebuild(p);
	p = G.pos;
	UNLOCK;
	return p;
}
void SS_Mata(void *e, int n)
{
	LOCK;
	int p = G.pos - (n < 1 ? 1 : n);
	if (p < 0) p = 0;
	G.n = p;
	G.hasRes = 0;
	rebuild(p);
	UNLOCK;
}

void SS_GetStringFromMove_JP_A2(void *e, unsigned char *s, int n, int nBrd)
{
	char line[100] = "";
	LOCK;
	kifu_text(n, line, NULL, NULL);
	UNLOCK;
	memset(s, 0, 100);
	strcpy((char *)s, line);
}
void SS_GetStringFromMove_JP_A3(void *e, int n, unsigned char *line, unsigned char *no, unsigned char *who, unsigned char *mv, int nBrd)
{
	char l[100] = "", b[100] = "", w[100] = "";
	LOCK;
	int ok = kifu_text(n, l, b, w);
	UNLOCK;
	memset(line, 0, 100); memset(no, 0, 100); memset(who, 0, 100); memset(mv, 0, 100);
	if (!ok) return;
	strcpy((char *)line, l);
	snprintf((char *)no, 100, "%d", n);
	strcpy((char *)who, w);
	strcpy((char *)mv, b);
}
void SS_GetStringFromMove_JP_A(void *e, unsigned char *s, const int *mv, int n, int nBrd)
{
	char line[100] = "";
	Mv m;
	LOCK;
	if (to_mv(&G.cur, mv, &m))
		move_text(&G.cur, &m, G.pos > 0 && onb(G.kifu[G.pos - 1].v[1]) ? G.kifu[G.pos - 1].v[1] : -1, line, NULL);
	UNLOCK;
	memset(s, 0, 100);
	strcpy((char *)s, line);
}

int SS_StartThink(void *e, int dnTime, int upTime, int dnKouryo, int upKouryo, int bThread)
{
	stop_thread();
	LOCK;
	snap(&g_snap, side_level());
	G.done = 0;
	G.hasMove = 0;
	G.ret = -1;
	UNLOCK;
	atomic_store(&g_stop, 0);
	atomic_store(&g_thinking, 1);
	if (bThread && pthread_create(&g_thr, NULL, think_main, &g_snap) == 0) g_thrLive = 1;
	else think_main(&g_snap);
	return 0;
}
int SS_IsThinking(void *e) { return atomic_load(&g_thinking); }
int SS_IsThinkStoped(void *e) { return !atomic_load(&g_thinking); }
void SS_StopThink(void *e, int bStopTaisen, int bStopHint) { atomic_store(&g_stop, 1); }
int SS_GetMove(void *e, int *mv, const int *next, int *thinkRet, int *moveAttr)
{
	int r = -1;
	LOCK;
	if (G.done) {
		*thinkRet = G.ret;
		*moveAttr = 0;
		if (G.hasMove) { mv_arr(&G.best, mv, G.rotated); r = 0; }
	}
	UNLOCK;
	return r;
}
int SS_GetSituation(void *e, int level)
{
	static Rank r[MAXMV];
	Snap *s = malloc(sizeof *s);
	int n, v, t;
	LOCK;
	snap(s, level);
	UNLOCK;
	atomic_store(&g_stop, 0);
	t = s->p.turn;
	n = root(s, r, 0);
	free(s);
	v = n ? r[0].sc : -MATE;
	return t == SS_DOWN ? v : -v;
}
/* The three best moves of the position, kept for the getter of the think that asked for them. */
static int think3(Rank *keep, int *nkeep)
{
	Rank h[3];
	int n = rank3(h, 10);
	LOCK;
	*nkeep = n;
	memcpy(keep, h, sizeof h);
	UNLOCK;
	return n ? 0 : -1;
}
int SS_ThinkHint(void *e) { return think3(G.hint, &G.nhint); }
void GetHintMove(void *e, int idx, int *mv)
{
	LOCK;
	if (idx >= 0 && idx < 3 && G.nhint) mv_arr(&G.hint[idx].m, mv, G.rotated);
	else memset(mv, 0, 11 * sizeof(int));
	UNLOCK;
}
int SS_ThinkBestWorst(void *e) { return think3(G.bw, &G.nbw); }
int SS_GetBestWorstMoves(void *e, int *best, int *mid, int *worst)
{
	int *o[3] = { best, mid, worst };
	LOCK;
	for (int i = 0; i < 3; i++)
		if (G.nbw) mv_arr(&G.bw[i].m, o[i], G.rotated);
		else memset(o[i], 0, 11 * sizeof(int));
	int r = G.nbw ? 0 : -1;
	UNLOCK;
	return r;
}
