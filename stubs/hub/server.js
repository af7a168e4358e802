// Stand-in for the hyphenation hub web service, which can't be had here.
// It answers the three routes the add-in's HubClient calls: GET /auth/me, GET /dictionaries
// and POST /hyphenate. Accounts and dictionaries come from a JSON file; quotas are kept in
// memory only (the file is never rewritten).
//
// Start: node stubs/hub/server.js --port N [--data FILE]

const http = require('http');
const fs = require('fs');
const path = require('path');
const createHyphenator = require('hyphen');

function arg(name, fallback) {
  const i = process.argv.indexOf(name);
  return i > 0 ? process.argv[i + 1] : fallback;
}

const port = Number(arg('--port', 8080));
const data = JSON.parse(fs.readFileSync(path.resolve(arg('--data', path.join(__dirname, 'data.json'))), 'utf8'));

// The stand-in hyphenates all standards the same way (every break point the patterns give).
const STANDARDS = ['all', 'all-except-unaesthetic', 'preferred-aesthetic', 'aesthetic', 'tallaren-recommendations', 'pronounciation'];

// text-language -> pattern module of the hyphen package. The package has no reformed Swiss
// German patterns, so de-CH uses the traditional Swiss ones.
const PATTERNS = {
  'de-DE': 'de-1996', 'de-AT': 'de-1996', 'de-CH': 'de-ch-1901',
  'en': 'en-us', 'en-US': 'en-us', 'en-GB': 'en-gb',
  'fr': 'fr', 'it': 'it', 'es': 'es',
};

// Inserts U+00AD at the break points and leaves every other character as it is.
// A fresh hyphenator per request, built from the module's patterns, because:
// - the module's ready-made hyphenateSync skips HTML-like text ("<b" up to the next ">"),
//   so html is switched off here;
// - words given as `exceptions` stay in the module-wide hyphenator for all later calls, and
//   words with two or more breaks get wrong breaks when they appear in another letter case.
// So the dictionary words go in as break positions keyed by the lower-cased word, which is
// how the package stores its own exception words.
function hyphenate(text, language, words) {
  const [levels, trie, builtIn] = require('hyphen/' + PATTERNS[language]).patterns;
  const breaks = Object.assign({}, builtIn);
  for (const word of words) {
    const parts = word.split('-');
    const positions = [];
    let n = 0;
    for (const part of parts.slice(0, -1)) positions.push(n += part.length);
    breaks[parts.join('').toLocaleLowerCase()] = positions;
  }
  return createHyphenator([levels, trie, breaks], { html: false })(text);
}

// multipart/form-data -> { name: [Buffer, ...] }. Written by hand because the .NET client sends
// unquoted names (name=file; filename=input.txt; filename*=...), which Node's built-in
// Response.formData() rejects.
function parseMultipart(body, contentType) {
  const fields = {};
  const m = /boundary=(?:"([^"]+)"|([^;\s]+))/i.exec(contentType || '');
  if (!m) return fields;
  const delimiter = Buffer.from('\r\n--' + (m[1] || m[2]));
  let pos = body.indexOf(delimiter.subarray(2));
  if (pos < 0) return fields;
  pos += delimiter.length - 2;
  while (body.toString('latin1', pos, pos + 2) !== '--') {
    const headEnd = body.indexOf('\r\n\r\n', pos);
    if (headEnd < 0) break;
    const next = body.indexOf(delimiter, headEnd);
    if (next < 0) break;
    const name = /;\s*name=(?:"([^"]*)"|([^;\r\n]*))/i.exec(body.toString('utf8', pos, headEnd));
    if (name) {
      const key = name[1] !== undefined ? name[1] : name[2].trim();
      (fields[key] = fields[key] || []).push(body.subarray(headEnd + 4, next));
    }
    pos = next + delimiter.length;
  }
  return fields;
}

function send(res, status, reason, type, body) {
  res.writeHead(status, reason, { 'Content-Type': type });
  res.end(body);
}

function sendJson(res, value) {
  send(res, 200, 'OK', 'application/json; charset=utf-8', JSON.stringify(value));
}

function fail(res, status, reason) {
  send(res, status, reason, 'text/plain; charset=utf-8', reason);
}

const server = http.createServer((req, res) => {
  const chunks = [];
  req.on('data', (chunk) => chunks.push(chunk));
  req.on('end', () => {
    const route = req.method + ' ' + new URL(req.url, 'http://127.0.0.1/').pathname;
    if (!['GET /auth/me', 'GET /dictionaries', 'POST /hyphenate'].includes(route)) {
      return fail(res, 404, 'Not Found');
    }

    const key = (/^Bearer\s+(.+)$/i.exec(req.headers.authorization || '') || [])[1];
    const account = data.accounts.find((a) => a.api_key === key);
    if (!account) return fail(res, 401, 'Unauthorized');

    if (route === 'GET /auth/me') {
      return sendJson(res, {
        userData: {
          name: account.name,
          organization: {
            name: account.organization,
            billing_plans: account.billing_plans,
            feature_usage: { remaining: { hyphenation: account.hyphenation_quota } },
          },
        },
      });
    }

    if (route === 'GET /dictionaries') {
      return sendJson(res, {
        data: data.dictionaries.map((d) => ({ id: d.id, name: d.name, description: d.description, language_tag: d.language_tag })),
      });
    }

    // POST /hyphenate
    const form = parseMultipart(Buffer.concat(chunks), req.headers['content-type']);
    const field = (name) => (form[name] ? form[name][0].toString('utf8') : '');
    const text = field('file');
    const standard = field('hyphenation-standard');
    const language = field('text-language');
    const ids = (form['dictionaries[]'] || []).map((b) => b.toString('utf8'));

    if (!STANDARDS.includes(standard)) return fail(res, 400, 'Unknown hyphenation standard');
    if (!Object.hasOwn(PATTERNS, language)) return fail(res, 400, 'Unknown text language');
    if (text.length > account.hyphenation_quota) return fail(res, 402, 'Quota exceeded');

    const words = data.dictionaries.filter((d) => ids.includes(d.id)).flatMap((d) => d.words);
    const result = hyphenate(text, language, words);
    account.hyphenation_quota -= text.length;
    send(res, 200, 'OK', 'text/plain; charset=utf-8', result);
  });
});

server.listen(port, '127.0.0.1', () => {
  console.log(`hub stand-in listening on http://127.0.0.1:${server.address().port}/`);
});
