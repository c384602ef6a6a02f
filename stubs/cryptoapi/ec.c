/* Stand-in CSP (see csp.h): GOST curve operations, hashes and DER helpers over libgcrypt. */
#include "csp.h"
#include <stdlib.h>
#include <string.h>

void buf_put(buf_t *b, const void *data, size_t len)
{
    if (b->len + len > b->cap) {
        b->cap = (b->len + len) * 2 + 64;
        b->data = realloc(b->data, b->cap);
    }
    memcpy(b->data + b->len, data, len);
    b->len += len;
}

void buf_tlv(buf_t *out, unsigned char tag, const buf_t *content)
{
    unsigned char head[6];
    size_t n = 0, len = content->len;
    head[n++] = tag;
    if (len < 0x80) {
        head[n++] = (unsigned char)len;
    } else if (len < 0x100) {
        head[n++] = 0x81;
        head[n++] = (unsigned char)len;
    } else {
        head[n++] = 0x82;
        head[n++] = (unsigned char)(len >> 8);
        head[n++] = (unsigned char)len;
    }
    buf_put(out, head, n);
    buf_put(out, content->data, content->len);
}

void buf_free(buf_t *b)
{
    free(b->data);
    b->data = NULL;
    b->len = b->cap = 0;
}

static void put_be(gcry_mpi_t m, unsigned char out[32])
{
    unsigned char tmp[64];
    size_t n = 0;
    gcry_mpi_print(GCRYMPI_FMT_USG, tmp, sizeof tmp, &n, m);
    memset(out, 0, 32);
    if (n > 32) {
        memcpy(out, tmp + n - 32, 32);
    } else {
        memcpy(out + 32 - n, tmp, n);
    }
}

static gcry_mpi_t get_be(const unsigned char *in, size_t len)
{
    gcry_mpi_t m = NULL;
    gcry_mpi_scan(&m, GCRYMPI_FMT_USG, in, len, NULL);
    return m;
}

static void reverse(unsigned char *p, size_t n)
{
    for (size_t i = 0; i < n / 2; i++) {
        unsigned char t = p[i];
        p[i] = p[n - 1 - i];
        p[n - 1 - i] = t;
    }
}

/* d * point; the point is G when pub is NULL. Result little-endian x || y. */
static int ec_mul(const unsigned char d[32], const unsigned char *pub, unsigned char out[64])
{
    gcry_ctx_t ctx = NULL;
    if (gcry_mpi_ec_new(&ctx, NULL, CURVE))
        return 0;
    gcry_mpi_point_t point;
    if (pub) {
        unsigned char x[32], y[32];
        memcpy(x, pub, 32);
        memcpy(y, pub + 32, 32);
        reverse(x, 32);
        reverse(y, 32);
        gcry_mpi_t mx = get_be(x, 32), my = get_be(y, 32), one = gcry_mpi_set_ui(NULL, 1);
        point = gcry_mpi_point_set(NULL, mx, my, one);
        gcry_mpi_release(mx);
        gcry_mpi_release(my);
        gcry_mpi_release(one);
        if (!gcry_mpi_ec_curve_point(point, ctx)) {
            gcry_mpi_point_release(point);
            gcry_ctx_release(ctx);
            return 0;
        }
    } else {
        point = gcry_mpi_ec_get_point("g", ctx, 1);
    }
    gcry_mpi_t md = get_be(d, 32), x = gcry_mpi_new(0), y = gcry_mpi_new(0);
    gcry_mpi_point_t r = gcry_mpi_point_new(0);
    gcry_mpi_ec_mul(r, md, point, ctx);
    int ok = gcry_mpi_ec_get_affine(x, y, r, ctx) == 0;
    if (ok) {
        put_be(x, out);
        put_be(y, out + 32);
        reverse(out, 32);
        reverse(out + 32, 32);
    }
    gcry_mpi_release(md);
    gcry_mpi_release(x);
    gcry_mpi_release(y);
    gcry_mpi_point_release(r);
    gcry_mpi_point_release(point);
    gcry_ctx_release(ctx);
    return ok;
}

int ec_public(const unsigned char d[32], unsigned char pub[64])
{
    return ec_mul(d, NULL, pub);
}

int ec_agree(const unsigned char d[32], const unsigned char pub[64], unsigned char shared[32])
{
    unsigned char point[64];
    if (!ec_mul(d, pub, point))
        return 0;
    gost_hash(GCRY_MD_GOSTR3411_CP, point, sizeof point, shared);
    return 1;
}

void ec_generate(unsigned char d[32])
{
    gcry_ctx_t ctx = NULL;
    gcry_mpi_ec_new(&ctx, NULL, CURVE);
    gcry_mpi_t n = gcry_mpi_ec_get_mpi("n", ctx, 1), m = gcry_mpi_new(256);
    do {
        gcry_mpi_randomize(m, 256, GCRY_STRONG_RANDOM);
        gcry_mpi_mod(m, m, n);
    } while (gcry_mpi_cmp_ui(m, 0) == 0);
    put_be(m, d);
    gcry_mpi_release(m);
    gcry_mpi_release(n);
    gcry_ctx_release(ctx);
}

int ec_sign(const unsigned char d[32], const unsigned char digest[32], unsigned char sig[64])
{
    unsigned char pub[64], q[65];
    if (!ec_public(d, pub))
        return 0;
    q[0] = 4;
    memcpy(q + 1, pub, 64);
    reverse(q + 1, 32);
    reverse(q + 33, 32);
    gcry_mpi_t md = get_be(d, 32), value = get_be(digest, 32);
    gcry_sexp_t key = NULL, data = NULL, result = NULL;
    int ok = gcry_sexp_build(&key, NULL, "(private-key(ecc(curve " CURVE ")(q %b)(d %m)))", 65, q, md) == 0
        && gcry_sexp_build(&data, NULL, "(data(flags gost)(value %m))", value) == 0
        && gcry_pk_sign(&result, data, key) == 0;
    if (ok) {
        gcry_sexp_t r = gcry_sexp_find_token(result, "r", 0), s = gcry_sexp_find_token(result, "s", 0);
        gcry_mpi_t mr = gcry_sexp_nth_mpi(r, 1, GCRYMPI_FMT_USG), ms = gcry_sexp_nth_mpi(s, 1, GCRYMPI_FMT_USG);
        put_be(ms, sig);
        put_be(mr, sig + 32);
        gcry_mpi_release(mr);
        gcry_mpi_release(ms);
        gcry_sexp_release(r);
        gcry_sexp_release(s);
    }
    gcry_sexp_release(key);
    gcry_sexp_release(data);
    gcry_sexp_release(result);
    gcry_mpi_release(md);
    gcry_mpi_release(value);
    return ok;
}

void gost_hash(int algo, const void *data, size_t len, unsigned char out[32])
{
    gcry_md_hash_buffer(algo, out, data, len);
}

/* One TLV at p: its tag, content and the position after it. */
int der_read(const unsigned char *p, const unsigned char *end, unsigned char *tag,
                    const unsigned char **content, size_t *len, const unsigned char **next)
{
    if (end - p < 2)
        return 0;
    *tag = p[0];
    size_t l = p[1];
    p += 2;
    if (l & 0x80) {
        int n = l & 0x7f;
        if (n < 1 || n > 3 || end - p < n)
            return 0;
        l = 0;
        while (n--)
            l = (l << 8) | *p++;
    }
    if ((size_t)(end - p) < l)
        return 0;
    *content = p;
    *len = l;
    *next = p + l;
    return 1;
}

int der_find_spki(const unsigned char *der, size_t len, const unsigned char **spki, size_t *spki_len)
{
    unsigned char tag;
    const unsigned char *c, *next, *tbs, *p;
    size_t l, tbs_len;
    if (!der_read(der, der + len, &tag, &c, &l, &next) || tag != 0x30)
        return 0;
    if (!der_read(c, c + l, &tag, &tbs, &tbs_len, &next) || tag != 0x30)
        return 0;
    p = tbs;
    const unsigned char *end = tbs + tbs_len;
    if (p < end && *p == 0xA0 && !der_read(p, end, &tag, &c, &l, &p))
        return 0;
    /* serial, signature algorithm, issuer, validity, subject */
    for (int i = 0; i < 5; i++)
        if (!der_read(p, end, &tag, &c, &l, &p))
            return 0;
    if (!der_read(p, end, &tag, &c, &l, &next) || tag != 0x30)
        return 0;
    *spki = p;
    *spki_len = next - p;
    return 1;
}

int der_public_key(const unsigned char *bits, size_t len, unsigned char pub[64])
{
    unsigned char tag;
    const unsigned char *c, *next;
    size_t l;
    if (!der_read(bits, bits + len, &tag, &c, &l, &next) || tag != 0x04 || l != 64)
        return 0;
    memcpy(pub, c, 64);
    return 1;
}
