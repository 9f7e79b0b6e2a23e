/*
 * Stand-in for the Windows gdi32/user32 functions that the chart's Win32 class (part 003) calls,
 * for running under Mono, where those libraries do not exist. Chart.dll.config maps gdi32.dll
 * and user32.dll to this library.
 *
 * Under Mono, Graphics.GetHdc() hands out libgdiplus' own graphics object as the "device
 * context". Its second field is the cairo context that libgdiplus draws with, so every call here
 * draws with cairo on the same surface, in device pixels. The selected pen, brush, font, clip
 * rectangle, mix mode, colours and alignment are kept per device context, as GDI does. R2_NOT
 * inverts the pixels (cairo's DIFFERENCE operator with white), so drawing twice restores them.
 * Cursor and window messages have no counterpart here: LoadCursor/SetCursor only keep handles,
 * SendMessage does nothing.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>

typedef struct _cairo cairo_t;
typedef struct _cairo_surface cairo_surface_t;
typedef struct { double ascent, descent, height, max_x_advance, max_y_advance; } cairo_font_extents_t;
typedef struct { double x_bearing, y_bearing, width, height, x_advance, y_advance; } cairo_text_extents_t;

extern void cairo_save(cairo_t *);
extern void cairo_restore(cairo_t *);
extern void cairo_identity_matrix(cairo_t *);
extern void cairo_translate(cairo_t *, double, double);
extern void cairo_rotate(cairo_t *, double);
extern void cairo_set_antialias(cairo_t *, int);
extern void cairo_set_operator(cairo_t *, int);
extern void cairo_set_source_rgb(cairo_t *, double, double, double);
extern void cairo_set_line_width(cairo_t *, double);
extern void cairo_set_dash(cairo_t *, const double *, int, double);
extern void cairo_set_fill_rule(cairo_t *, int);
extern void cairo_new_path(cairo_t *);
extern void cairo_move_to(cairo_t *, double, double);
extern void cairo_line_to(cairo_t *, double, double);
extern void cairo_close_path(cairo_t *);
extern void cairo_rectangle(cairo_t *, double, double, double, double);
extern void cairo_arc(cairo_t *, double, double, double, double, double);
extern void cairo_scale(cairo_t *, double, double);
extern void cairo_fill(cairo_t *);
extern void cairo_fill_preserve(cairo_t *);
extern void cairo_stroke(cairo_t *);
extern void cairo_clip(cairo_t *);
extern void cairo_select_font_face(cairo_t *, const char *, int, int);
extern void cairo_set_font_size(cairo_t *, double);
extern void cairo_font_extents(cairo_t *, cairo_font_extents_t *);
extern void cairo_text_extents(cairo_t *, const char *, cairo_text_extents_t *);
extern void cairo_show_text(cairo_t *, const char *);
extern cairo_surface_t *cairo_get_target(cairo_t *);
extern void cairo_surface_flush(cairo_surface_t *);
extern int cairo_surface_get_type(cairo_surface_t *);
extern void *cairo_xlib_surface_get_display(cairo_surface_t *);
extern unsigned long cairo_xlib_surface_get_drawable(cairo_surface_t *);
extern int cairo_xlib_surface_get_width(cairo_surface_t *);
extern int cairo_xlib_surface_get_height(cairo_surface_t *);
extern void cairo_xlib_surface_set_size(cairo_surface_t *, int, int);
extern int XGetGeometry(void *, unsigned long, unsigned long *, int *, int *, unsigned *, unsigned *, unsigned *, unsigned *);

#define CAIRO_SURFACE_TYPE_XLIB 3
#define CAIRO_ANTIALIAS_NONE 1
#define CAIRO_OPERATOR_OVER 2
#define CAIRO_OPERATOR_DIFFERENCE 23
#define CAIRO_FILL_RULE_EVEN_ODD 1

#define R2_NOT 6
#define R2_COPYPEN 13
#define PS_NULL 5
#define OPAQUE 2
#define TA_RIGHT 2
#define TA_CENTER 6
#define TA_BOTTOM 8
#define TA_BASELINE 24
#define ETO_OPAQUE 2
#define ETO_CLIPPED 4
#define DT_CENTER 0x1
#define DT_RIGHT 0x2
#define DT_VCENTER 0x4
#define DT_BOTTOM 0x8
#define DT_WORDBREAK 0x10
#define DT_SINGLELINE 0x20
#define DT_CALCRECT 0x400

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int x, y; } POINT;
typedef struct { int cx, cy; } SIZE;
typedef struct {
	int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
	unsigned char lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
	char lfFaceName[32];
} LOGFONT;

enum { OBJ_PEN = 1, OBJ_BRUSH, OBJ_FONT, OBJ_REGION };

typedef struct GdiObj {
	int type;
	int style;              /* pen style; for a brush 1 means hollow */
	int width;
	unsigned color;         /* COLORREF 0x00BBGGRR */
	RECT rect;              /* region */
	LOGFONT font;
	struct GdiObj *next;    /* list of live objects */
} GdiObj;

typedef struct DcState {
	void *hdc;
	GdiObj *pen, *brush, *font;
	int has_clip;
	RECT clip;
	int rop, bk_mode, text_align;
	unsigned text_color, bk_color;
	int cur_x, cur_y, org_x, org_y;
	struct DcState *next;
} DcState;

/* Stock objects, indexed as GetStockObject's argument. */
static GdiObj stock[18] = {
	[0] = { OBJ_BRUSH, 0, 0, 0xFFFFFF },                     /* WHITE_BRUSH */
	[4] = { OBJ_BRUSH, 0, 0, 0x000000 },                     /* BLACK_BRUSH */
	[5] = { OBJ_BRUSH, 1, 0, 0 },                            /* HOLLOW_BRUSH */
	[6] = { OBJ_PEN, 0, 1, 0xFFFFFF },                       /* WHITE_PEN */
	[7] = { OBJ_PEN, 0, 1, 0x000000 },                       /* BLACK_PEN */
	[8] = { OBJ_PEN, PS_NULL, 1, 0 },                        /* NULL_PEN */
	[13] = { OBJ_FONT, .font = { -13, 0, 0, 0, 400, .lfFaceName = "Sans" } }, /* SYSTEM_FONT */
	[17] = { OBJ_FONT, .font = { -11, 0, 0, 0, 400, .lfFaceName = "Sans" } }, /* DEFAULT_GUI_FONT */
};

static GdiObj *objects;
static DcState *states;
static void *current_cursor;

static GdiObj *new_obj(int type)
{
	GdiObj *o = calloc(1, sizeof(GdiObj));
	o->type = type;
	o->next = objects;
	objects = o;
	return o;
}

/* A handle this library does not know (such as a font made by Font.ToHfont) selects nothing. */
static GdiObj *known(void *h)
{
	GdiObj *o;
	if (h >= (void *)stock && h < (void *)(stock + 18))
		return (GdiObj *)h;
	for (o = objects; o; o = o->next)
		if (o == h)
			return o;
	return NULL;
}

static DcState *state(void *hdc)
{
	DcState *s;
	for (s = states; s; s = s->next)
		if (s->hdc == hdc)
			return s;
	s = calloc(1, sizeof(DcState));
	s->hdc = hdc;
	s->pen = &stock[7];
	s->brush = &stock[0];
	s->font = &stock[13];
	s->rop = R2_COPYPEN;
	s->bk_mode = OPAQUE;
	s->bk_color = 0xFFFFFF;
	s->next = states;
	states = s;
	return s;
}

/* libgdiplus sizes a window's surface once, when the Graphics is made (a control's long-lived
 * Graphics may be made while the control is still 1 x 1 pixel). A window's device context
 * covers the window as it is now, so the surface is brought to the window's current size. */
static void fit_window(cairo_surface_t *target)
{
	unsigned long root;
	int x, y;
	unsigned w, h, border, depth;
	if (cairo_surface_get_type(target) != CAIRO_SURFACE_TYPE_XLIB)
		return;
	if (!XGetGeometry(cairo_xlib_surface_get_display(target), cairo_xlib_surface_get_drawable(target), &root, &x, &y, &w, &h, &border, &depth))
		return;
	if ((int)w != cairo_xlib_surface_get_width(target) || (int)h != cairo_xlib_surface_get_height(target))
		cairo_xlib_surface_set_size(target, w, h);
}

static cairo_t *begin(void *hdc, DcState *s)
{
	cairo_t *ct = ((cairo_t **)hdc)[1];
	fit_window(cairo_get_target(ct));
	cairo_save(ct);
	cairo_identity_matrix(ct);
	cairo_set_antialias(ct, CAIRO_ANTIALIAS_NONE);
	cairo_new_path(ct);
	if (s->has_clip) {
		cairo_rectangle(ct, s->clip.left, s->clip.top, s->clip.right - s->clip.left, s->clip.bottom - s->clip.top);
		cairo_clip(ct);
	}
	return ct;
}

static void end(cairo_t *ct)
{
	cairo_restore(ct);
	cairo_surface_flush(cairo_get_target(ct));
}

static void source(cairo_t *ct, int rop, unsigned color)
{
	if (rop == R2_NOT) {
		cairo_set_operator(ct, CAIRO_OPERATOR_DIFFERENCE);
		cairo_set_source_rgb(ct, 1, 1, 1);
	} else {
		cairo_set_operator(ct, CAIRO_OPERATOR_OVER);
		cairo_set_source_rgb(ct, (color & 0xFF) / 255.0, ((color >> 8) & 0xFF) / 255.0, ((color >> 16) & 0xFF) / 255.0);
	}
}

static int has_pen(DcState *s) { return s->pen->style != PS_NULL; }
static int has_brush(DcState *s) { return s->brush->style != 1; }

static void stroke_pen(cairo_t *ct, DcState *s)
{
	static const double dash[] = { 18, 6 }, dot[] = { 3, 3 }, dashdot[] = { 9, 6, 3, 6 }, dashdotdot[] = { 9, 3, 3, 3, 3, 3 };
	int w = s->pen->width > 0 ? s->pen->width : 1;
	cairo_set_line_width(ct, w);
	switch (s->pen->style) {
	case 1: cairo_set_dash(ct, dash, 2, 0); break;
	case 2: cairo_set_dash(ct, dot, 2, 0); break;
	case 3: cairo_set_dash(ct, dashdot, 4, 0); break;
	case 4: cairo_set_dash(ct, dashdotdot, 6, 0); break;
	}
	source(ct, s->rop, s->pen->color);
	cairo_stroke(ct);
}

static void fill_brush(cairo_t *ct, DcState *s)
{
	cairo_set_fill_rule(ct, CAIRO_FILL_RULE_EVEN_ODD);
	source(ct, s->rop, s->brush->color);
	cairo_fill(ct);
}

/* ---- objects ---- */

void *GetStockObject(int i)
{
	return (i >= 0 && i < 18 && stock[i].type) ? &stock[i] : NULL;
}

void *CreatePen(int style, int width, unsigned color)
{
	GdiObj *o = new_obj(OBJ_PEN);
	o->style = style;
	o->width = width;
	o->color = color;
	return o;
}

void *CreateSolidBrush(unsigned color)
{
	GdiObj *o = new_obj(OBJ_BRUSH);
	o->color = color;
	return o;
}

void *CreateFontIndirect(const LOGFONT *lf)
{
	GdiObj *o = new_obj(OBJ_FONT);
	o->font = *lf;
	o->font.lfFaceName[31] = 0;
	return o;
}

void *CreateRectRgn(int left, int top, int right, int bottom)
{
	GdiObj *o = new_obj(OBJ_REGION);
	o->rect.left = left;
	o->rect.top = top;
	o->rect.right = right;
	o->rect.bottom = bottom;
	return o;
}

int DeleteObject(void *h)
{
	GdiObj **p;
	for (p = &objects; *p; p = &(*p)->next) {
		if (*p == h) {
			*p = (*p)->next;
			free(h);
			return 1;
		}
	}
	return 0;
}

void *SelectObject(void *hdc, void *h)
{
	DcState *s = state(hdc);
	GdiObj *o = known(h), *old = NULL;
	if (!o)
		return NULL;
	switch (o->type) {
	case OBJ_PEN: old = s->pen; s->pen = o; break;
	case OBJ_BRUSH: old = s->brush; s->brush = o; break;
	case OBJ_FONT: old = s->font; s->font = o; break;
	case OBJ_REGION: s->has_clip = 1; s->clip = o->rect; return (void *)2; /* SIMPLEREGION */
	}
	return old;
}

int SelectClipRgn(void *hdc, void *rgn)
{
	DcState *s = state(hdc);
	GdiObj *o = known(rgn);
	s->has_clip = o && o->type == OBJ_REGION;
	if (s->has_clip)
		s->clip = o->rect;
	return s->has_clip ? 2 : 1; /* SIMPLEREGION, NULLREGION */
}

/* ---- state ---- */

int SetROP2(void *hdc, int rop) { DcState *s = state(hdc); int old = s->rop; s->rop = rop; return old; }
int SetBkMode(void *hdc, int mode) { DcState *s = state(hdc); int old = s->bk_mode; s->bk_mode = mode; return old; }
int SetTextAlign(void *hdc, int align) { DcState *s = state(hdc); int old = s->text_align; s->text_align = align; return old; }
unsigned SetTextColor(void *hdc, unsigned c) { DcState *s = state(hdc); unsigned old = s->text_color; s->text_color = c; return old; }

int SetBrushOrgEx(void *hdc, int x, int y, POINT *old)
{
	DcState *s = state(hdc);
	if (old) {
		old->x = s->org_x;
		old->y = s->org_y;
	}
	s->org_x = x;
	s->org_y = y;
	return 1;
}

int MoveToEx(void *hdc, int x, int y, POINT *old)
{
	DcState *s = state(hdc);
	if (old) {
		old->x = s->cur_x;
		old->y = s->cur_y;
	}
	s->cur_x = x;
	s->cur_y = y;
	return 1;
}

/* ---- lines and shapes ---- */

int LineTo(void *hdc, int x, int y)
{
	DcState *s = state(hdc);
	if (has_pen(s)) {
		cairo_t *ct = begin(hdc, s);
		cairo_move_to(ct, s->cur_x + 0.5, s->cur_y + 0.5);
		cairo_line_to(ct, x + 0.5, y + 0.5);
		stroke_pen(ct, s);
		end(ct);
	}
	s->cur_x = x;
	s->cur_y = y;
	return 1;
}

/* Covers left..right-1 and top..bottom-1. The outline and the inside never overlap, so an
 * inverting mix mode inverts every pixel once. With the null pen the filled area is a pixel
 * smaller each way, as in GDI. */
int Rectangle(void *hdc, int left, int top, int right, int bottom)
{
	DcState *s = state(hdc);
	cairo_t *ct = begin(hdc, s);
	int w = right - left, h = bottom - top;
	if (has_pen(s)) {
		if (has_brush(s) && w > 2 && h > 2) {
			cairo_rectangle(ct, left + 1, top + 1, w - 2, h - 2);
			fill_brush(ct, s);
		}
		cairo_rectangle(ct, left + 0.5, top + 0.5, w - 1, h - 1);
		stroke_pen(ct, s);
	} else if (has_brush(s)) {
		cairo_rectangle(ct, left, top, w - 1, h - 1);
		fill_brush(ct, s);
	}
	end(ct);
	return 1;
}

int RoundRect(void *hdc, int left, int top, int right, int bottom, int ew, int eh)
{
	DcState *s = state(hdc);
	cairo_t *ct = begin(hdc, s);
	double l = left + 0.5, t = top + 0.5, r = right - 0.5, b = bottom - 0.5;
	double rx = ew / 2.0, ry = eh / 2.0;
	if (rx < 0.5 || ry < 0.5) {
		cairo_rectangle(ct, l, t, r - l, b - t);
	} else {
		/* Each corner is a quarter ellipse: a unit arc scaled to rx, ry. */
		double cx[4] = { r - rx, r - rx, l + rx, l + rx }, cy[4] = { t + ry, b - ry, b - ry, t + ry };
		int i;
		for (i = 0; i < 4; i++) {
			cairo_save(ct);
			cairo_translate(ct, cx[i], cy[i]);
			cairo_scale(ct, rx, ry);
			cairo_arc(ct, 0, 0, 1, (i - 1) * M_PI / 2, i * M_PI / 2);
			cairo_restore(ct);
		}
		cairo_close_path(ct);
	}
	if (has_brush(s)) {
		cairo_set_fill_rule(ct, CAIRO_FILL_RULE_EVEN_ODD);
		source(ct, s->rop, s->brush->color);
		cairo_fill_preserve(ct);
	}
	if (has_pen(s))
		stroke_pen(ct, s);
	end(ct);
	return 1;
}

int Polygon(void *hdc, const POINT *pts, int n)
{
	DcState *s = state(hdc);
	cairo_t *ct = begin(hdc, s);
	int i;
	for (i = 0; i < n; i++)
		(i ? cairo_line_to : cairo_move_to)(ct, pts[i].x + 0.5, pts[i].y + 0.5);
	cairo_close_path(ct);
	if (has_brush(s)) {
		cairo_set_fill_rule(ct, CAIRO_FILL_RULE_EVEN_ODD);
		source(ct, s->rop, s->brush->color);
		cairo_fill_preserve(ct);
	}
	if (has_pen(s))
		stroke_pen(ct, s);
	else
		cairo_new_path(ct);
	end(ct);
	return 1;
}

/* ---- text ---- */

/* The first n characters of a UTF-8 string (the count passed by Windows callers is in
 * characters); n < 0 means the whole string. */
static char *text_dup(const char *str, int n)
{
	const char *p = str;
	char *r;
	if (!str)
		return strdup("");
	if (n < 0)
		return strdup(str);
	while (*p && n > 0) {
		p++;
		while ((*p & 0xC0) == 0x80)
			p++;
		n--;
	}
	r = malloc(p - str + 1);
	memcpy(r, str, p - str);
	r[p - str] = 0;
	return r;
}

static void select_font(cairo_t *ct, const LOGFONT *lf)
{
	int size = lf->lfHeight < 0 ? -lf->lfHeight : lf->lfHeight;
	cairo_select_font_face(ct, lf->lfFaceName[0] ? lf->lfFaceName : "Sans", lf->lfItalic ? 1 : 0, lf->lfWeight >= 600 ? 1 : 0);
	cairo_set_font_size(ct, size ? size : 13);
}

static void measure(cairo_t *ct, const char *text, double *w, cairo_font_extents_t *fe)
{
	cairo_text_extents_t te;
	cairo_font_extents(ct, fe);
	cairo_text_extents(ct, text, &te);
	*w = te.x_advance;
}

int GetTextExtentPoint32(void *hdc, const char *str, int n, SIZE *size)
{
	DcState *s = state(hdc);
	cairo_t *ct = begin(hdc, s);
	char *text = text_dup(str, n);
	cairo_font_extents_t fe;
	double w;
	select_font(ct, &s->font->font);
	measure(ct, text, &w, &fe);
	size->cx = (int)ceil(w);
	size->cy = (int)ceil(fe.ascent + fe.descent);
	free(text);
	end(ct);
	return 1;
}

/* Draws one line with its reference point at (x, y), placed and turned as SetTextAlign and the
 * font's escapement say. Text ignores the mix mode, as in GDI. */
static void text_line(cairo_t *ct, DcState *s, int x, int y, const char *text)
{
	cairo_font_extents_t fe;
	double w, dx = 0, dy;
	int ha = s->text_align & TA_CENTER, va = s->text_align & TA_BASELINE;
	measure(ct, text, &w, &fe);
	dx = ha == TA_CENTER ? -w / 2 : ha == TA_RIGHT ? -w : 0;
	dy = va == TA_BASELINE ? 0 : va == TA_BOTTOM ? -fe.descent : fe.ascent;
	cairo_save(ct);
	cairo_translate(ct, x, y);
	cairo_rotate(ct, -s->font->font.lfEscapement * M_PI / 1800);
	if (s->bk_mode == OPAQUE) {
		cairo_rectangle(ct, dx, dy - fe.ascent, w, fe.ascent + fe.descent);
		source(ct, R2_COPYPEN, s->bk_color);
		cairo_fill(ct);
	}
	source(ct, R2_COPYPEN, s->text_color);
	cairo_move_to(ct, dx, dy);
	cairo_show_text(ct, text);
	cairo_restore(ct);
}

int ExtTextOut(void *hdc, int x, int y, unsigned options, const RECT *rc, const char *str, int n, const int *dx)
{
	DcState *s = state(hdc);
	cairo_t *ct = begin(hdc, s);
	char *text = text_dup(str, n);
	select_font(ct, &s->font->font);
	if (rc && (options & (ETO_OPAQUE | ETO_CLIPPED))) {
		cairo_rectangle(ct, rc->left, rc->top, rc->right - rc->left, rc->bottom - rc->top);
		if (options & ETO_OPAQUE) {
			source(ct, R2_COPYPEN, s->bk_color);
			if (options & ETO_CLIPPED)
				cairo_fill_preserve(ct);
			else
				cairo_fill(ct);
		}
		if (options & ETO_CLIPPED)
			cairo_clip(ct);
	}
	text_line(ct, s, x, y, text);
	free(text);
	end(ct);
	return 1;
}

/* Splits text into lines at line breaks and, with wrap, at the last space that keeps a line
 * within width. Returns the number of lines; each line is handed out in lines[] when given. */
static int split_lines(cairo_t *ct, const char *text, int wrap, double width, char **lines, double *widest)
{
	int count = 0;
	const char *p = text;
	*widest = 0;
	for (;;) {
		size_t len = strcspn(p, "\n"), take = len;
		char *line = strndup(p, len), *sp;
		cairo_font_extents_t fe;
		double w;
		measure(ct, line, &w, &fe);
		while (wrap && w > width && (sp = strrchr(line, ' ')) && sp != line) {
			*sp = 0;
			take = sp - line;
			measure(ct, line, &w, &fe);
		}
		if (w > *widest)
			*widest = w;
		if (lines)
			lines[count] = line;
		else
			free(line);
		count++;
		p += take;
		if (take < len) {
			p++;
			continue;
		}
		if (!*p)
			break;
		p++;
	}
	return count;
}

int DrawText(void *hdc, const char *str, int n, RECT *rc, unsigned format)
{
	DcState *s = state(hdc);
	cairo_t *ct = begin(hdc, s);
	char *text = text_dup(str, n), **lines;
	cairo_font_extents_t fe;
	double w, widest;
	int count, height, i, y, saved_align = s->text_align;
	int wrap = (format & DT_WORDBREAK) && !(format & DT_SINGLELINE);
	char *c;
	for (c = text; *c; c++)
		if (*c == '\r' || (*c == '\n' && (format & DT_SINGLELINE)))
			*c = ' ';
	select_font(ct, &s->font->font);
	measure(ct, "", &w, &fe);
	count = split_lines(ct, text, wrap, rc->right - rc->left, NULL, &widest);
	height = (int)ceil(fe.ascent + fe.descent) * count;
	if (format & DT_CALCRECT) {
		rc->right = rc->left + (int)ceil(widest);
		rc->bottom = rc->top + height;
	} else {
		lines = calloc(count, sizeof(char *));
		split_lines(ct, text, wrap, rc->right - rc->left, lines, &widest);
		y = rc->top;
		if ((format & DT_SINGLELINE) && (format & DT_VCENTER))
			y = (rc->top + rc->bottom - height) / 2;
		else if ((format & DT_SINGLELINE) && (format & DT_BOTTOM))
			y = rc->bottom - height;
		s->text_align = (format & DT_CENTER) ? TA_CENTER : (format & DT_RIGHT) ? TA_RIGHT : 0;
		for (i = 0; i < count; i++) {
			int x = (format & DT_CENTER) ? (rc->left + rc->right) / 2 : (format & DT_RIGHT) ? rc->right : rc->left;
			text_line(ct, s, x, y + i * (int)ceil(fe.ascent + fe.descent), lines[i]);
			free(lines[i]);
		}
		s->text_align = saved_align;
		free(lines);
	}
	free(text);
	end(ct);
	return height;
}

/* Inverts every other pixel of the rectangle's outline, so a second call removes it. */
int DrawFocusRect(void *hdc, const RECT *rc)
{
	DcState *s = state(hdc);
	cairo_t *ct = begin(hdc, s);
	int x, y, i = 0;
	for (x = rc->left; x < rc->right; x++, i++)
		if (!(i & 1)) cairo_rectangle(ct, x, rc->top, 1, 1);
	for (y = rc->top + 1; y < rc->bottom; y++, i++)
		if (!(i & 1)) cairo_rectangle(ct, rc->right - 1, y, 1, 1);
	for (x = rc->right - 2; x >= rc->left; x--, i++)
		if (!(i & 1)) cairo_rectangle(ct, x, rc->bottom - 1, 1, 1);
	for (y = rc->bottom - 2; y > rc->top; y--, i++)
		if (!(i & 1)) cairo_rectangle(ct, rc->left, y, 1, 1);
	source(ct, R2_NOT, 0);
	cairo_fill(ct);
	end(ct);
	return 1;
}

/* ---- user32 window functions ---- */

void *LoadCursor(void *instance, intptr_t id) { return (void *)id; }
void *SetCursor(void *cursor) { void *old = current_cursor; current_cursor = cursor; return old; }
intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, intptr_t lparam) { return 0; }
