// Stand-in for the web-view engine's native library (not a renderer): keeps each view's state and fires its load callbacks; lays out and draws nothing.
#define _GNU_SOURCE
#include <ctype.h>
#include <stdbool.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

typedef struct awe_string { uint16_t *data; unsigned int len; } awe_string;
typedef struct { int x, y, width, height; } awe_rect;
typedef struct {
	int type, modifiers, virtual_key_code, native_key_code;
	uint16_t text[4], unmodified_text[4];
	int is_system_key;
} awe_webkeyboardevent;
typedef struct awe_jsvalue { int type; awe_string *text; } awe_jsvalue;
typedef struct awe_jsarray { unsigned int size; awe_jsvalue **items; } awe_jsarray;
typedef struct jsprop { awe_string *name; awe_jsvalue *value; struct jsprop *next; } jsprop;
typedef struct awe_jsobject { jsprop *props; unsigned int size; } awe_jsobject;
typedef struct awe_renderbuffer { int width, height, rowspan; unsigned char *buffer; } awe_renderbuffer;
typedef struct awe_upload_element { int is_file_path; awe_string *data; } awe_upload_element;
typedef struct { char *url; char *html; int status; } history_entry;

enum {
	CB_BEGIN_NAVIGATION, CB_BEGIN_LOADING, CB_FINISH_LOADING, CB_JS_CALLBACK, CB_RECEIVE_TITLE,
	CB_CHANGE_TOOLTIP, CB_CHANGE_CURSOR, CB_CHANGE_KEYBOARD_FOCUS, CB_CHANGE_TARGET_URL,
	CB_OPEN_EXTERNAL_LINK, CB_REQUEST_DOWNLOAD, CB_WEB_VIEW_CRASHED, CB_PLUGIN_CRASHED,
	CB_REQUEST_MOVE, CB_GET_PAGE_CONTENTS, CB_DOM_READY, CB_REQUEST_FILE_CHOOSER,
	CB_GET_SCROLL_DATA, CB_JS_CONSOLE_MESSAGE, CB_GET_FIND_RESULTS, CB_UPDATE_IME,
	CB_SHOW_CONTEXT_MENU, CB_REQUEST_LOGIN, CB_CHANGE_HISTORY, CB_FINISH_RESIZE,
	CB_SHOW_JAVASCRIPT_DIALOG, CB_RESOURCE_REQUEST, CB_RESOURCE_RESPONSE, CB_COUNT
};

typedef struct awe_webview {
	struct awe_webview *next;
	int view_source, transparent, zoom, focused, rendering, loading, dirty, pending_resize;
	awe_rect dirty_rect;
	awe_renderbuffer rb;
	awe_string *url, *title, *target_url;
	history_entry *history;
	int history_count, history_pos;
	int mouse_x, mouse_y, mouse_buttons, scroll_x, scroll_y;
	awe_webkeyboardevent last_key;
	uint16_t typed[256];
	int typed_len, url_filtering_mode, ime_active;
	unsigned int gen;
	int busy, destroyed;
	void *cb[CB_COUNT];
} awe_webview;

static awe_webview *views;
static int core_running, core_save_cache_and_cookies;
static awe_string *clipboard;

/* strings */

static awe_string *str_new(const uint16_t *chars, unsigned int len)
{
	awe_string *s = malloc(sizeof *s);
	s->data = calloc(len + 1, sizeof(uint16_t));
	if (len) memcpy(s->data, chars, len * sizeof(uint16_t));
	s->len = len;
	return s;
}

static awe_string *str_copy(const awe_string *s) { return s ? str_new(s->data, s->len) : str_new(NULL, 0); }

static void str_free(awe_string *s) { if (s) { free(s->data); free(s); } }

static awe_string *str_from_utf8(const char *u)
{
	size_t n = u ? strlen(u) : 0, i = 0;
	uint16_t *out = malloc((n + 1) * sizeof(uint16_t));
	unsigned int len = 0;
	while (i < n) {
		unsigned char c = (unsigned char)u[i];
		uint32_t cp; int extra;
		if (c < 0x80) { cp = c; extra = 0; }
		else if ((c & 0xE0) == 0xC0) { cp = c & 0x1F; extra = 1; }
		else if ((c & 0xF0) == 0xE0) { cp = c & 0x0F; extra = 2; }
		else if ((c & 0xF8) == 0xF0) { cp = c & 0x07; extra = 3; }
		else { cp = 0xFFFD; extra = 0; }
		i++;
		for (int k = 0; k < extra; k++, i++) {
			if (i >= n || ((unsigned char)u[i] & 0xC0) != 0x80) { cp = 0xFFFD; break; }
			cp = (cp << 6) | ((unsigned char)u[i] & 0x3F);
		}
		if (cp >= 0x10000) {
			cp -= 0x10000;
			out[len++] = (uint16_t)(0xD800 + (cp >> 10));
			out[len++] = (uint16_t)(0xDC00 + (cp & 0x3FF));
		} else out[len++] = (uint16_t)cp;
	}
	awe_string *s = str_new(out, len);
	free(out);
	return s;
}

static char *str_to_utf8(const awe_string *s)
{
	unsigned int len = s ? s->len : 0;
	char *out = malloc(len * 3 + 1), *p = out;
	for (unsigned int i = 0; i < len; i++) {
		uint32_t c = s->data[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < len && s->data[i + 1] >= 0xDC00 && s->data[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s->data[++i] - 0xDC00);
		if (c < 0x80) *p++ = (char)c;
		else if (c < 0x800) { *p++ = (char)(0xC0 | (c >> 6)); *p++ = (char)(0x80 | (c & 0x3F)); }
		else if (c < 0x10000) { *p++ = (char)(0xE0 | (c >> 12)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
		else { *p++ = (char)(0xF0 | (c >> 18)); *p++ = (char)(0x80 | ((c >> 12) & 0x3F)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
	}
	*p = 0;
	return out;
}

static void str_set(awe_string **dst, awe_string *value) { str_free(*dst); *dst = value; }

EXPORT awe_string *awe_string_empty(void) { return str_new(NULL, 0); }
EXPORT awe_string *awe_string_create_from_utf16(const uint16_t *chars, unsigned int len) { return str_new(chars, len); }
EXPORT void awe_string_destroy(awe_string *s) { str_free(s); }
EXPORT unsigned int awe_string_get_length(const awe_string *s) { return s ? s->len : 0; }
EXPORT const uint16_t *awe_string_get_utf16(const awe_string *s)
{
	static const uint16_t empty[1];
	return s ? s->data : empty;
}

/* JavaScript values, arrays and objects (no script engine: values are only carried) */

static awe_jsvalue *jsvalue_new(int type, awe_string *text)
{
	awe_jsvalue *v = malloc(sizeof *v);
	v->type = type;
	v->text = text;
	return v;
}

static awe_jsvalue *jsvalue_copy(const awe_jsvalue *v) { return v ? jsvalue_new(v->type, str_copy(v->text)) : jsvalue_new(0, str_from_utf8("null")); }

EXPORT void awe_jsvalue_destroy(awe_jsvalue *v) { if (v) { str_free(v->text); free(v); } }
EXPORT awe_string *awe_jsvalue_to_string(const awe_jsvalue *v) { return v ? str_copy(v->text) : str_from_utf8("null"); }

EXPORT awe_jsarray *awe_jsarray_create(awe_jsvalue *const *values, unsigned int size)
{
	awe_jsarray *a = malloc(sizeof *a);
	a->size = size;
	a->items = calloc(size ? size : 1, sizeof(awe_jsvalue *));
	for (unsigned int i = 0; i < size; i++) a->items[i] = jsvalue_copy(values[i]);
	return a;
}

EXPORT void awe_jsarray_destroy(awe_jsarray *a)
{
	if (!a) return;
	for (unsigned int i = 0; i < a->size; i++) awe_jsvalue_destroy(a->items[i]);
	free(a->items);
	free(a);
}

EXPORT unsigned int awe_jsarray_get_size(const awe_jsarray *a) { return a ? a->size : 0; }
EXPORT const awe_jsvalue *awe_jsarray_get_element(const awe_jsarray *a, unsigned int index) { return a && index < a->size ? a->items[index] : NULL; }

EXPORT awe_jsobject *awe_jsobject_create(void) { return calloc(1, sizeof(awe_jsobject)); }

EXPORT void awe_jsobject_destroy(awe_jsobject *o)
{
	if (!o) return;
	for (jsprop *p = o->props, *n; p; p = n) { n = p->next; str_free(p->name); awe_jsvalue_destroy(p->value); free(p); }
	free(o);
}

static jsprop *jsobject_find(const awe_jsobject *o, const awe_string *name)
{
	for (jsprop *p = o ? o->props : NULL; p; p = p->next)
		if (name && p->name->len == name->len && !memcmp(p->name->data, name->data, name->len * sizeof(uint16_t))) return p;
	return NULL;
}

EXPORT bool awe_jsobject_has_property(const awe_jsobject *o, const awe_string *name) { return jsobject_find(o, name) != NULL; }

EXPORT const awe_jsvalue *awe_jsobject_get_property(const awe_jsobject *o, const awe_string *name)
{
	jsprop *p = jsobject_find(o, name);
	return p ? p->value : NULL;
}

EXPORT void awe_jsobject_set_property(awe_jsobject *o, const awe_string *name, const awe_jsvalue *value)
{
	if (!o || !name) return;
	jsprop *p = jsobject_find(o, name);
	if (!p) {
		p = calloc(1, sizeof *p);
		p->name = str_copy(name);
		p->next = o->props;
		o->props = p;
		o->size++;
	}
	awe_jsvalue_destroy(p->value);
	p->value = jsvalue_copy(value);
}

EXPORT unsigned int awe_jsobject_get_size(const awe_jsobject *o) { return o ? o->size : 0; }

EXPORT awe_jsarray *awe_jsobject_get_keys(const awe_jsobject *o)
{
	awe_jsarray *a = malloc(sizeof *a);
	a->size = o ? o->size : 0;
	a->items = calloc(a->size ? a->size : 1, sizeof(awe_jsvalue *));
	unsigned int i = a->size;
	for (jsprop *p = o ? o->props : NULL; p; p = p->next) a->items[--i] = jsvalue_new(4, str_copy(p->name));
	return a;
}

/* upload elements */

EXPORT bool awe_upload_element_is_file_path(const awe_upload_element *e) { return e && e->is_file_path; }
EXPORT bool awe_upload_element_is_bytes(const awe_upload_element *e) { return e && !e->is_file_path; }
EXPORT awe_string *awe_upload_element_get_bytes(const awe_upload_element *e) { return str_copy(e && !e->is_file_path ? e->data : NULL); }
EXPORT awe_string *awe_upload_element_get_file_path(const awe_upload_element *e) { return str_copy(e && e->is_file_path ? e->data : NULL); }

/* page content: files are read, other schemes have no content (nothing is fetched) */

static char *read_file(const char *path, int *status)
{
	FILE *f = fopen(path, "rb");
	if (!f) { *status = 404; return strdup(""); }
	fseek(f, 0, SEEK_END);
	long n = ftell(f);
	fseek(f, 0, SEEK_SET);
	char *buf = malloc(n > 0 ? n + 1 : 1);
	size_t got = n > 0 ? fread(buf, 1, n, f) : 0;
	buf[got] = 0;
	fclose(f);
	*status = 200;
	return buf;
}

static int hexval(char c) { return isdigit((unsigned char)c) ? c - '0' : isxdigit((unsigned char)c) ? (tolower((unsigned char)c) - 'a' + 10) : -1; }

static char *file_url_path(const char *url)
{
	const char *p = url + 7;
	if (!strncmp(p, "localhost/", 10)) p += 9;
	char *out = malloc(strlen(p) + 1), *o = out;
	for (; *p && *p != '?' && *p != '#'; p++) {
		if (*p == '%' && hexval(p[1]) >= 0 && hexval(p[2]) >= 0) { *o++ = (char)(hexval(p[1]) * 16 + hexval(p[2])); p += 2; }
		else *o++ = *p;
	}
	*o = 0;
	return out;
}

static char *absolute_url(const char *u)
{
	const char *p = u;
	while (isalnum((unsigned char)*p) || *p == '+' || *p == '-' || *p == '.') p++;
	if (p > u && *p == ':') return strdup(u);
	char *out = malloc(strlen(u) + 8);
	sprintf(out, "%s%s", u[0] == '/' ? "file://" : "http://", u);
	return out;
}

static char *url_content(const char *url, int *status)
{
	*status = 200;
	if (strncasecmp(url, "file://", 7)) return strdup("");
	char *path = file_url_path(url);
	char *html = read_file(path, status);
	free(path);
	return html;
}

static awe_string *page_title(const char *html)
{
	const char *p = html;
	for (; (p = strchr(p, '<')); p++)
		if (!strncasecmp(p + 1, "title", 5) && (p[6] == '>' || isspace((unsigned char)p[6]))) break;
	if (!p || !(p = strchr(p, '>'))) return NULL;
	p++;
	const char *end = p;
	while (*end && !(end[0] == '<' && end[1] == '/' && !strncasecmp(end + 2, "title", 5))) end++;
	while (p < end && isspace((unsigned char)*p)) p++;
	while (end > p && isspace((unsigned char)end[-1])) end--;
	char *t = strndup(p, end - p);
	awe_string *s = str_from_utf8(t);
	free(t);
	return s;
}

/* views */

#define CB(v, id, type) ((type)(v)->cb[id])
#define STALE(v, g) ((v)->gen != (g) || (v)->destroyed)

static void fill(awe_webview *v)
{
	unsigned char value = v->transparent ? 0 : 255;
	memset(v->rb.buffer, value, (size_t)v->rb.rowspan * v->rb.height);
	v->dirty = 1;
	v->dirty_rect = (awe_rect){ 0, 0, v->rb.width, v->rb.height };
}

static void set_size(awe_webview *v, int width, int height)
{
	v->rb.width = width > 0 ? width : 1;
	v->rb.height = height > 0 ? height : 1;
	v->rb.rowspan = v->rb.width * 4;
	free(v->rb.buffer);
	v->rb.buffer = malloc((size_t)v->rb.rowspan * v->rb.height);
	fill(v);
}

static void view_free(awe_webview *v)
{
	for (int i = 0; i < v->history_count; i++) { free(v->history[i].url); free(v->history[i].html); }
	free(v->history);
	free(v->rb.buffer);
	str_free(v->url); str_free(v->title); str_free(v->target_url);
	free(v);
}

static void view_release(awe_webview *v) { if (--v->busy == 0 && v->destroyed) view_free(v); }

static const history_entry *current(const awe_webview *v) { return v->history_count ? &v->history[v->history_pos] : NULL; }

/* Shows history entry history_pos and fires the load callbacks; a load started from inside a
   callback (or a destroy) makes the rest of this sequence stale. */
static void show_entry(awe_webview *v, const awe_string *frame)
{
	const history_entry *e = current(v);
	unsigned int g = ++v->gen;
	str_set(&v->url, str_from_utf8(e->url));
	str_set(&v->title, page_title(e->html));
	v->loading = 1;
	fill(v);
	v->busy++;
	awe_string *url = str_copy(v->url), *fr = str_copy(frame), *mime = str_from_utf8("text/html");
	awe_string *title = v->title ? str_copy(v->title) : NULL;
	int status = e->status;
	typedef void (*str2_fn)(awe_webview *, const awe_string *, const awe_string *);
	typedef void (*loading_fn)(awe_webview *, const awe_string *, const awe_string *, int, const awe_string *);
	typedef void (*int2_fn)(awe_webview *, int, int);
	typedef void (*void_fn)(awe_webview *);
	if (v->cb[CB_BEGIN_NAVIGATION]) CB(v, CB_BEGIN_NAVIGATION, str2_fn)(v, url, fr);
	if (STALE(v, g)) goto done;
	if (v->cb[CB_BEGIN_LOADING]) CB(v, CB_BEGIN_LOADING, loading_fn)(v, url, fr, status, mime);
	if (STALE(v, g)) goto done;
	if (v->cb[CB_CHANGE_HISTORY]) CB(v, CB_CHANGE_HISTORY, int2_fn)(v, v->history_pos, v->history_count - 1 - v->history_pos);
	if (STALE(v, g)) goto done;
	if (title && v->cb[CB_RECEIVE_TITLE]) CB(v, CB_RECEIVE_TITLE, str2_fn)(v, title, fr);
	if (STALE(v, g)) goto done;
	if (v->cb[CB_DOM_READY]) CB(v, CB_DOM_READY, void_fn)(v);
	if (STALE(v, g)) goto done;
	v->loading = 0;
	if (v->cb[CB_FINISH_LOADING]) CB(v, CB_FINISH_LOADING, void_fn)(v);
done:
	str_free(url); str_free(fr); str_free(mime); str_free(title);
	view_release(v);
}

static void navigate(awe_webview *v, char *url, char *html, int status, const awe_string *frame)
{
	for (int i = v->history_pos + 1; i < v->history_count; i++) { free(v->history[i].url); free(v->history[i].html); }
	v->history_count = v->history_count ? v->history_pos + 1 : 0;
	v->history = realloc(v->history, (v->history_count + 1) * sizeof(history_entry));
	v->history[v->history_count] = (history_entry){ url, html, status };
	v->history_pos = v->history_count++;
	show_entry(v, frame);
}

EXPORT void awe_webcore_initialize(int save_cache_and_cookies) { core_running = 1; core_save_cache_and_cookies = save_cache_and_cookies; }
EXPORT void awe_webcore_shutdown(void) { core_running = 0; str_set(&clipboard, NULL); }

EXPORT awe_webview *awe_webcore_create_webview(int width, int height, int view_source)
{
	awe_webview *v = calloc(1, sizeof *v);
	v->view_source = view_source;
	v->zoom = 100;
	v->rendering = 1;
	v->url = str_from_utf8("about:blank");
	set_size(v, width, height);
	v->next = views;
	views = v;
	return v;
}

/* Fires the resize notices queued by awe_webview_resize (their handler may resize again). */
EXPORT void awe_webcore_update(void)
{
	for (awe_webview *v = views; v; v = v->next) {
		if (!v->pending_resize) continue;
		v->pending_resize = 0;
		typedef void (*int2_fn)(awe_webview *, int, int);
		if (v->cb[CB_FINISH_RESIZE]) {
			v->busy++;
			CB(v, CB_FINISH_RESIZE, int2_fn)(v, v->rb.width, v->rb.height);
			int gone = v->destroyed;
			view_release(v);
			if (gone) { awe_webcore_update(); return; }
		}
	}
}

EXPORT void awe_webview_destroy(awe_webview *v)
{
	awe_webview **p = &views;
	while (*p && *p != v) p = &(*p)->next;
	if (!*p) return;
	*p = v->next;
	v->destroyed = 1;
	if (!v->busy) view_free(v);
}

EXPORT void awe_webview_load_url(awe_webview *v, const awe_string *url, const awe_string *frame, const awe_string *username, const awe_string *password)
{
	char *u = str_to_utf8(url), *abs = absolute_url(u);
	int status;
	char *html = url_content(abs, &status);
	free(u);
	navigate(v, abs, html, status, frame);
}

EXPORT void awe_webview_load_html(awe_webview *v, const awe_string *html, const awe_string *frame)
{
	navigate(v, strdup("about:blank"), str_to_utf8(html), 200, frame);
}

EXPORT void awe_webview_load_file(awe_webview *v, const awe_string *file, const awe_string *frame)
{
	char *path = str_to_utf8(file), *url = malloc(strlen(path) + 4096 + 8);
	char full[4096];
	if (path[0] == '/' || !getcwd(full, sizeof full)) sprintf(url, "file://%s", path);
	else sprintf(url, "file://%s/%s", full, path);
	int status;
	char *html = url_content(url, &status);
	free(path);
	navigate(v, url, html, status, frame);
}

EXPORT void awe_webview_go_to_history_offset(awe_webview *v, int offset)
{
	int pos = v->history_pos + offset;
	if (offset == 0 || pos < 0 || pos >= v->history_count) return;
	v->history_pos = pos;
	awe_string *frame = str_new(NULL, 0);
	show_entry(v, frame);
	str_free(frame);
}

EXPORT void awe_webview_reload(awe_webview *v)
{
	history_entry *e = v->history_count ? &v->history[v->history_pos] : NULL;
	if (!e) return;
	if (!strncasecmp(e->url, "file://", 7)) { free(e->html); e->html = url_content(e->url, &e->status); }
	awe_string *frame = str_new(NULL, 0);
	show_entry(v, frame);
	str_free(frame);
}

EXPORT void awe_webview_stop(awe_webview *v) { v->loading = 0; ++v->gen; }
EXPORT awe_string *awe_webview_get_url(awe_webview *v) { return str_copy(v->url); }
EXPORT bool awe_webview_is_loading_page(awe_webview *v) { return v->loading; }
EXPORT int awe_webview_get_history_back_count(awe_webview *v) { return v->history_pos; }
EXPORT int awe_webview_get_history_forward_count(awe_webview *v) { return v->history_count ? v->history_count - 1 - v->history_pos : 0; }

/* rendering */

EXPORT awe_renderbuffer *awe_webview_render(awe_webview *v) { v->dirty = 0; return &v->rb; }
EXPORT bool awe_webview_is_dirty(awe_webview *v) { return v->dirty && v->rendering; }
EXPORT awe_rect awe_webview_get_dirty_bounds(awe_webview *v) { awe_rect r = v->dirty_rect; v->dirty_rect = (awe_rect){ 0, 0, 0, 0 }; return r; }
EXPORT bool awe_webview_resize(awe_webview *v, int width, int height, int wait_for_repaint, int repaint_timeout_ms) { set_size(v, width, height); v->pending_resize = 1; return true; }
EXPORT bool awe_webview_is_resizing(awe_webview *v) { return v->pending_resize; }
EXPORT void awe_webview_pause_rendering(awe_webview *v) { v->rendering = 0; }
EXPORT void awe_webview_resume_rendering(awe_webview *v) { v->rendering = 1; }
EXPORT void awe_webview_set_transparent(awe_webview *v, int transparent) { if (v->transparent != !!transparent) { v->transparent = !!transparent; fill(v); } }
EXPORT bool awe_webview_is_transparent(awe_webview *v) { return v->transparent; }
EXPORT int awe_webview_get_zoom(awe_webview *v) { return v->zoom; }
EXPORT void awe_webview_set_zoom(awe_webview *v, int percent) { v->zoom = percent; }
EXPORT void awe_webview_reset_zoom(awe_webview *v) { v->zoom = 100; }
EXPORT int awe_webview_get_zoom_for_host(awe_webview *v, const awe_string *host) { return v->zoom; }

EXPORT int awe_renderbuffer_get_width(const awe_renderbuffer *rb) { return rb->width; }
EXPORT int awe_renderbuffer_get_height(const awe_renderbuffer *rb) { return rb->height; }
EXPORT int awe_renderbuffer_get_rowspan(const awe_renderbuffer *rb) { return rb->rowspan; }
EXPORT const unsigned char *awe_renderbuffer_get_buffer(const awe_renderbuffer *rb) { return rb->buffer; }

/* input: kept as the view's state */

EXPORT void awe_webview_focus(awe_webview *v) { v->focused = 1; }
EXPORT void awe_webview_unfocus(awe_webview *v) { v->focused = 0; }
EXPORT void awe_webview_inject_mouse_move(awe_webview *v, int x, int y) { v->mouse_x = x; v->mouse_y = y; }
EXPORT void awe_webview_inject_mouse_down(awe_webview *v, int button) { v->mouse_buttons |= 1 << button; }
EXPORT void awe_webview_inject_mouse_up(awe_webview *v, int button) { v->mouse_buttons &= ~(1 << button); }
EXPORT void awe_webview_inject_mouse_wheel(awe_webview *v, int scroll_vert, int scroll_horz) { v->scroll_y -= scroll_vert; v->scroll_x -= scroll_horz; }

EXPORT void awe_webview_inject_keyboard_event(awe_webview *v, awe_webkeyboardevent e)
{
	v->last_key = e;
	if (!v->focused) return;
	if (e.type == 2)
		for (int i = 0; i < 4 && e.text[i] && v->typed_len < 256; i++) v->typed[v->typed_len++] = e.text[i];
	else if (e.type == 0 && e.virtual_key_code == 8 && v->typed_len > 0)
		v->typed_len--;
}

EXPORT void awe_webview_inject_keyboard_event_win(awe_webview *v, int msg, int wparam, int lparam)
{
	v->last_key = (awe_webkeyboardevent){ .type = msg == 0x0101 ? 1 : msg == 0x0102 ? 2 : 0, .virtual_key_code = wparam, .native_key_code = lparam };
}

EXPORT void awe_webview_cut(awe_webview *v) {}
EXPORT void awe_webview_copy(awe_webview *v) {}
EXPORT void awe_webview_paste(awe_webview *v) {}
EXPORT void awe_webview_select_all(awe_webview *v) {}
EXPORT void awe_webview_copy_image_at(awe_webview *v, int x, int y) {}
EXPORT void awe_webview_copy_html(awe_webview *v) { str_set(&clipboard, current(v) ? str_from_utf8(current(v)->html) : str_new(NULL, 0)); }
EXPORT void awe_webview_copy_link_address(awe_webview *v) { str_set(&clipboard, str_copy(v->target_url)); }
EXPORT void awe_webview_activate_ime(awe_webview *v, int activate) { v->ime_active = activate; }
EXPORT void awe_webview_set_ime_composition(awe_webview *v, const awe_string *s, int cursor_pos, int target_start, int target_end) {}
EXPORT void awe_webview_confirm_ime_composition(awe_webview *v, const awe_string *s) {}
EXPORT void awe_webview_cancel_ime_composition(awe_webview *v) {}

/* scripts, network settings and dialogs: no script engine and no network, nothing to apply */

EXPORT void awe_webview_execute_javascript(awe_webview *v, const awe_string *js, const awe_string *frame) {}
EXPORT awe_jsvalue *awe_webview_execute_javascript_with_result(awe_webview *v, const awe_string *js, const awe_string *frame, int timeout_ms) { return jsvalue_new(0, str_from_utf8("null")); }
EXPORT void awe_webview_call_javascript_function(awe_webview *v, const awe_string *object, const awe_string *function, const awe_jsarray *args, const awe_string *frame) {}
EXPORT void awe_webview_create_object(awe_webview *v, const awe_string *name) {}
EXPORT void awe_webview_destroy_object(awe_webview *v, const awe_string *name) {}
EXPORT void awe_webview_set_object_property(awe_webview *v, const awe_string *object, const awe_string *property, const awe_jsvalue *value) {}
EXPORT void awe_webview_set_object_callback(awe_webview *v, const awe_string *object, const awe_string *callback) {}
EXPORT void awe_webview_set_resource_interceptor(void) {}
EXPORT void awe_webview_set_url_filtering_mode(awe_webview *v, int mode) { v->url_filtering_mode = mode; }
EXPORT void awe_webview_add_url_filter(awe_webview *v, const awe_string *filter) {}
EXPORT void awe_webview_clear_all_url_filters(awe_webview *v) {}
EXPORT void awe_webview_set_header_definition(awe_webview *v, const awe_string *name, unsigned int count, awe_string *const *names, awe_string *const *values) {}
EXPORT void awe_webview_add_header_rewrite_rule(awe_webview *v, const awe_string *rule, const awe_string *name) {}
EXPORT void awe_webview_remove_header_rewrite_rule(awe_webview *v, const awe_string *rule) {}
EXPORT void awe_webview_remove_header_rewrite_rules_by_definition_name(awe_webview *v, const awe_string *name) {}
EXPORT void awe_webview_choose_file(awe_webview *v, const awe_string *path) {}
EXPORT void awe_webview_login(awe_webview *v, int request_id, const awe_string *username, const awe_string *password) {}
EXPORT void awe_webview_cancel_login(awe_webview *v, int request_id) {}
EXPORT void awe_webview_close_javascript_dialog(awe_webview *v, int request_id, int was_cancelled, const awe_string *prompt) {}
EXPORT void awe_webview_print(awe_webview *v) {}
EXPORT void awe_webview_translate_page(awe_webview *v, const awe_string *from, const awe_string *to) {}
EXPORT void awe_webview_stop_find(awe_webview *v, int clear_selection) {}

EXPORT void awe_webview_request_scroll_data(awe_webview *v, const awe_string *frame)
{
	typedef void (*fn)(awe_webview *, int, int, int, int, int);
	if (v->cb[CB_GET_SCROLL_DATA]) CB(v, CB_GET_SCROLL_DATA, fn)(v, v->rb.width, v->rb.height, v->rb.width, v->scroll_x, v->scroll_y);
}

/* Counts the matches of the text in the page source. */
EXPORT void awe_webview_find(awe_webview *v, int request_id, const awe_string *text, int forward, int case_sensitive, int find_next)
{
	awe_string *page = current(v) ? str_from_utf8(current(v)->html) : str_new(NULL, 0);
	int matches = 0;
	for (unsigned int i = 0; text->len && i + text->len <= page->len; i++) {
		unsigned int k = 0;
		for (; k < text->len; k++) {
			uint16_t a = page->data[i + k], b = text->data[k];
			if (!case_sensitive && a < 128 && b < 128) { a = tolower(a); b = tolower(b); }
			if (a != b) break;
		}
		if (k == text->len) matches++;
	}
	str_free(page);
	typedef void (*fn)(awe_webview *, int, int, awe_rect, int, int);
	if (v->cb[CB_GET_FIND_RESULTS]) CB(v, CB_GET_FIND_RESULTS, fn)(v, request_id, matches, (awe_rect){ 0, 0, 0, 0 }, matches ? 1 : 0, 1);
}

/* callback setters: one slot per view and kind; NULL clears it */

#define SETTER(name, id) EXPORT void awe_webview_set_callback_##name(awe_webview *v, void *cb) { v->cb[id] = cb; }
SETTER(begin_navigation, CB_BEGIN_NAVIGATION)
SETTER(begin_loading, CB_BEGIN_LOADING)
SETTER(finish_loading, CB_FINISH_LOADING)
SETTER(js_callback, CB_JS_CALLBACK)
SETTER(receive_title, CB_RECEIVE_TITLE)
SETTER(change_tooltip, CB_CHANGE_TOOLTIP)
SETTER(change_cursor, CB_CHANGE_CURSOR)
SETTER(change_keyboard_focus, CB_CHANGE_KEYBOARD_FOCUS)
SETTER(change_target_url, CB_CHANGE_TARGET_URL)
SETTER(open_external_link, CB_OPEN_EXTERNAL_LINK)
SETTER(request_download, CB_REQUEST_DOWNLOAD)
SETTER(web_view_crashed, CB_WEB_VIEW_CRASHED)
SETTER(plugin_crashed, CB_PLUGIN_CRASHED)
SETTER(request_move, CB_REQUEST_MOVE)
SETTER(get_page_contents, CB_GET_PAGE_CONTENTS)
SETTER(dom_ready, CB_DOM_READY)
SETTER(request_file_chooser, CB_REQUEST_FILE_CHOOSER)
SETTER(get_scroll_data, CB_GET_SCROLL_DATA)
SETTER(js_console_message, CB_JS_CONSOLE_MESSAGE)
SETTER(get_find_results, CB_GET_FIND_RESULTS)
SETTER(update_ime, CB_UPDATE_IME)
SETTER(show_context_menu, CB_SHOW_CONTEXT_MENU)
SETTER(request_login, CB_REQUEST_LOGIN)
SETTER(change_history, CB_CHANGE_HISTORY)
SETTER(finish_resize, CB_FINISH_RESIZE)
SETTER(show_javascript_dialog, CB_SHOW_JAVASCRIPT_DIALOG)
SETTER(resource_request, CB_RESOURCE_REQUEST)
SETTER(resource_response, CB_RESOURCE_RESPONSE)

/* For tests and the host: a page asking to open a link in a new window (no page runs script here). */
EXPORT void standin_open_external_link(awe_webview *v, const char *url)
{
	typedef void (*fn)(awe_webview *, const awe_string *, const awe_string *);
	if (!v->cb[CB_OPEN_EXTERNAL_LINK]) return;
	awe_string *u = str_from_utf8(url), *source = str_copy(v->url);
	v->busy++;
	CB(v, CB_OPEN_EXTERNAL_LINK, fn)(v, u, source);
	str_free(u); str_free(source);
	view_release(v);
}
