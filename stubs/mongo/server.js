'use strict';
// Stand-in for a MongoDB server: it speaks the subset of the MongoDB wire protocol and the commands that
// the program's MongoDB.Driver calls send (handshake, find/getMore, aggregate, insert, replace-style
// update, delete, drop, list/create indexes, GridFS traffic). Written for this project's tests and local
// runs; it is not a database engine: all data lives in memory and is saved to one file after each write.
//
// Usage: node server.js [port=27017] [datafolder=./data]
const net = require('net');
const fs = require('fs');
const path = require('path');
const { BSON, EJSON, ObjectId } = require('bson');
const { Query, Aggregator } = require('mingo');

const port = Number(process.argv[2] || 27017);
const dataDir = path.resolve(process.argv[3] || 'data');
const dataFile = path.join(dataDir, 'data.bin');
const MAX_MESSAGE = 48 * 1024 * 1024;
const MAX_BATCH_BYTES = 16 * 1024 * 1024 - 64 * 1024; // keep each reply under 16 MB
const TYPED = { promoteValues: false, bsonRegExp: true }; // keeps Int32/Int64/Double and regexes as they came

// ---- store: ns ("db.coll") -> { docs: Map(idKey -> matching copy), indexes: [index spec] } ----
const colls = new Map();
const rawOf = new WeakMap(); // object -> its original BSON bytes (stored docs and incoming kind-1 docs)

function getColl(ns, create) {
  if (!colls.has(ns) && create) colls.set(ns, { docs: new Map(), indexes: [] });
  return colls.get(ns);
}

// Typed BSON values -> plain JS values for mingo; BSON regexes -> JS RegExp (only the i, m, s options).
function plain(v) {
  if (Array.isArray(v)) return v.map(plain);
  if (v === null || typeof v !== 'object' || v instanceof Date) return v;
  switch (v._bsontype) {
    case 'Int32': case 'Double': return v.valueOf();
    case 'Long': return v.toNumber();
    case 'BSONRegExp': return new RegExp(v.pattern, v.options.replace(/[^ims]/g, ''));
    case undefined: break;
    default: return v; // ObjectId, Binary, Timestamp, ...
  }
  const out = {};
  for (const k of Object.keys(v)) out[k] = plain(v[k]);
  return out;
}

// A stored document: the copy mingo matches on, remembering the original bytes used for replies.
function toStored(raw) {
  const doc = plain(BSON.deserialize(raw, TYPED));
  rawOf.set(doc, raw);
  return doc;
}

const idKey = (id) => EJSON.stringify(id, { relaxed: true });

function save() {
  const tmp = dataFile + '.tmp';
  const fd = fs.openSync(tmp, 'w');
  for (const [ns, c] of colls) {
    fs.writeSync(fd, BSON.serialize({ ns, indexes: c.indexes, n: c.docs.size }));
    for (const doc of c.docs.values()) fs.writeSync(fd, rawOf.get(doc));
  }
  fs.closeSync(fd);
  fs.renameSync(tmp, dataFile);
}

// File format: per collection one header document {ns, indexes, n} followed by its n raw documents.
function load() {
  if (!fs.existsSync(dataFile)) return;
  const buf = fs.readFileSync(dataFile);
  let pos = 0;
  const next = () => {
    const len = buf.readInt32LE(pos);
    return buf.subarray(pos, (pos += len));
  };
  while (pos < buf.length) {
    const head = BSON.deserialize(next(), TYPED);
    const c = getColl(head.ns, true);
    c.indexes = head.indexes;
    for (let i = plain(head.n); i > 0; i--) {
      const doc = toStored(Buffer.from(next()));
      c.docs.set(idKey(doc._id), doc);
    }
  }
}

function select(ns, filter, sort, limit) {
  const c = colls.get(ns);
  if (!c) return [];
  let cursor = new Query(filter || {}).find([...c.docs.values()]);
  if (sort && Object.keys(sort).length) cursor = cursor.sort(sort);
  if (limit) cursor = cursor.limit(limit);
  return cursor.all();
}

function fail(code, codeName, errmsg) {
  return Object.assign(new Error(errmsg), { code, codeName });
}

// ---- cursor replies, assembled by hand so stored documents go out as their original bytes ----
const cstring = (s) => Buffer.from(s + '\0');
const element = (type, name, value) => Buffer.concat([Buffer.from([type]), cstring(name), value]);
function bsonDoc(elements) {
  const body = Buffer.concat(elements);
  const out = Buffer.alloc(body.length + 5); // last byte stays 0 = document terminator
  out.writeInt32LE(out.length, 0);
  body.copy(out, 4);
  return out;
}
function cursorReply(id, ns, batchName, raws) {
  const idBytes = Buffer.alloc(8);
  idBytes.writeBigInt64LE(BigInt(id));
  const nsBytes = Buffer.alloc(4);
  nsBytes.writeInt32LE(Buffer.byteLength(ns) + 1);
  const okBytes = Buffer.alloc(8);
  okBytes.writeDoubleLE(1);
  const cursor = bsonDoc([
    element(0x12, 'id', idBytes),
    element(0x02, 'ns', Buffer.concat([nsBytes, cstring(ns)])),
    element(0x04, batchName, bsonDoc(raws.map((raw, i) => element(0x03, String(i), raw)))),
  ]);
  return bsonDoc([element(0x03, 'cursor', cursor), element(0x01, 'ok', okBytes)]);
}

const cursors = new Map(); // cursor id -> { ns, raws, pos }
let nextCursorId = 1;

function takeBatch(cur, count) {
  const batch = [];
  let bytes = 0;
  while (cur.pos < cur.raws.length && batch.length < count) {
    const raw = cur.raws[cur.pos];
    if (batch.length && bytes + raw.length > MAX_BATCH_BYTES) break;
    batch.push(raw);
    bytes += raw.length;
    cur.pos++;
  }
  return batch;
}

function openCursor(ns, raws, batchSize, singleBatch) {
  const cur = { ns, raws, pos: 0 };
  const batch = takeBatch(cur, batchSize ?? 101);
  let id = 0;
  if (!singleBatch && cur.pos < raws.length) cursors.set((id = nextCursorId++), cur);
  return cursorReply(id, ns, 'firstBatch', batch);
}

// ---- commands; each gets the body (typed values) and the database name ----
function hello(cmd, db, conn) {
  return {
    helloOk: true, ismaster: true, isWritablePrimary: true, maxBsonObjectSize: 16777216,
    maxMessageSizeBytes: 48000000, maxWriteBatchSize: 100000, localTime: new Date(),
    connectionId: conn.id, minWireVersion: 0, maxWireVersion: 21, readOnly: false, ok: 1,
  };
}

const commands = {
  hello, isMaster: hello, ismaster: hello,

  find(cmd, db) {
    const ns = `${db}.${cmd.find}`;
    const o = plain(cmd);
    let raws = select(ns, o.filter, o.sort, Math.abs(o.limit || 0)).map((doc) => rawOf.get(doc));
    if (o.projection && Object.keys(o.projection).length) {
      raws = raws.map((raw) => BSON.serialize(new Query({}).find([BSON.deserialize(raw, TYPED)], o.projection).all()[0]));
    }
    return openCursor(ns, raws, o.batchSize, o.singleBatch || o.limit < 0);
  },

  getMore(cmd, db) {
    const id = plain(cmd.getMore);
    const cur = cursors.get(id);
    if (!cur) throw fail(43, 'CursorNotFound', `cursor id ${id} not found`);
    const batch = takeBatch(cur, plain(cmd.batchSize) || Infinity);
    if (cur.pos >= cur.raws.length) cursors.delete(id);
    return cursorReply(cursors.has(id) ? id : 0, cur.ns, 'nextBatch', batch);
  },

  killCursors(cmd) {
    const ids = cmd.cursors || [];
    for (const id of ids) cursors.delete(plain(id));
    return { cursorsKilled: ids, cursorsNotFound: [], cursorsAlive: [], cursorsUnknown: [], ok: 1 };
  },

  aggregate(cmd, db) {
    const ns = `${db}.${cmd.aggregate}`;
    const c = colls.get(ns);
    const out = new Aggregator(plain(cmd.pipeline || [])).run(c ? [...c.docs.values()] : []);
    // $match/$sort hand back the stored objects themselves; anything built by $group is serialized anew
    const raws = out.map((doc) => rawOf.get(doc) || BSON.serialize(doc));
    return openCursor(ns, raws, plain(cmd.cursor || {}).batchSize, false);
  },

  insert(cmd, db) {
    const ns = `${db}.${cmd.insert}`;
    const c = getColl(ns, true);
    const writeErrors = [];
    let n = 0;
    for (const [index, doc] of (cmd.documents || []).entries()) {
      const raw = doc._id === undefined ? BSON.serialize({ _id: new ObjectId(), ...doc }) : rawOf.get(doc) || BSON.serialize(doc);
      const stored = toStored(raw);
      const key = idKey(stored._id);
      if (c.docs.has(key)) {
        writeErrors.push({ index, code: 11000, errmsg: `E11000 duplicate key error collection: ${ns} index: _id_ dup key: { _id: ${key} }` });
        if (cmd.ordered !== false) break;
        continue;
      }
      c.docs.set(key, stored);
      n++;
    }
    save();
    return writeErrors.length ? { n, writeErrors, ok: 1 } : { n, ok: 1 };
  },

  // Whole-document replacement only (the program never sends update operators or upserts).
  update(cmd, db) {
    const ns = `${db}.${cmd.update}`;
    const writeErrors = [];
    let n = 0, nModified = 0;
    for (const [index, st] of (cmd.updates || []).entries()) {
      if (Object.keys(st.u).some((k) => k.startsWith('$'))) {
        writeErrors.push({ index, code: 9, errmsg: 'this stand-in supports only whole-document replacement' });
        break;
      }
      for (const old of select(ns, plain(st.q), null, st.multi ? 0 : 1)) {
        const oldRaw = rawOf.get(old);
        const raw = st.u._id === undefined
          ? BSON.serialize({ _id: BSON.deserialize(oldRaw, TYPED)._id, ...st.u })
          : BSON.serialize(st.u);
        const doc = toStored(raw);
        if (idKey(doc._id) !== idKey(old._id)) {
          writeErrors.push({ index, code: 66, errmsg: "Performing an update on the path '_id' would modify the immutable field '_id'" });
          break;
        }
        n++;
        if (!raw.equals(oldRaw)) {
          colls.get(ns).docs.set(idKey(old._id), doc);
          nModified++;
        }
      }
      if (writeErrors.length) break;
    }
    save();
    return writeErrors.length ? { n, nModified, writeErrors, ok: 1 } : { n, nModified, ok: 1 };
  },

  delete(cmd, db) {
    const ns = `${db}.${cmd.delete}`;
    let n = 0;
    for (const st of cmd.deletes || []) {
      for (const doc of select(ns, plain(st.q), null, plain(st.limit) === 1 ? 1 : 0)) {
        colls.get(ns).docs.delete(idKey(doc._id));
        n++;
      }
    }
    save();
    return { n, ok: 1 };
  },

  drop(cmd, db) {
    colls.delete(`${db}.${cmd.drop}`);
    save();
    return { ok: 1 };
  },

  listCollections(cmd, db) {
    const infos = [...colls.keys()]
      .filter((ns) => ns.startsWith(db + '.'))
      .map((ns) => ({ name: ns.slice(db.length + 1), type: 'collection', options: {}, info: { readOnly: false } }))
      .filter((info) => new Query(plain(cmd.filter || {})).test(info));
    return openCursor(`${db}.$cmd.listCollections`, infos.map((i) => BSON.serialize(i)), Infinity, false);
  },

  listIndexes(cmd, db) {
    const ns = `${db}.${cmd.listIndexes}`;
    const c = colls.get(ns);
    const specs = c ? [{ v: 2, key: { _id: 1 }, name: '_id_' }, ...c.indexes] : [];
    return openCursor(ns, specs.map((s) => BSON.serialize(s)), Infinity, false);
  },

  createIndexes(cmd, db) {
    const ns = `${db}.${cmd.createIndexes}`;
    const created = !colls.has(ns);
    const c = getColl(ns, true);
    const before = c.indexes.length + 1;
    for (const spec of cmd.indexes || []) {
      if (!c.indexes.some((ix) => ix.name === spec.name)) c.indexes.push({ v: 2, ...spec });
    }
    save();
    return { createdCollectionAutomatically: created, numIndexesBefore: before, numIndexesAfter: c.indexes.length + 1, ok: 1 };
  },

  endSessions: () => ({ ok: 1 }),
};

function runCommand(body, conn) {
  const name = Object.keys(body)[0];
  const db = body.$db || 'admin';
  try {
    if (!Object.prototype.hasOwnProperty.call(commands, name)) throw fail(59, 'CommandNotFound', `no such command: '${name}'`);
    const reply = commands[name](body, db, conn);
    return Buffer.isBuffer(reply) ? reply : BSON.serialize(reply);
  } catch (e) {
    return BSON.serialize({ ok: 0, errmsg: String(e.message), code: e.code || 8, codeName: e.codeName || 'UnknownError' });
  }
}

// ---- wire protocol ----
let lastConnectionId = 0;
let lastRequestId = 0;

function header(length, responseTo, opCode) {
  const h = Buffer.alloc(16);
  h.writeInt32LE(length, 0);
  h.writeInt32LE(++lastRequestId, 4);
  h.writeInt32LE(responseTo, 8);
  h.writeInt32LE(opCode, 12);
  return h;
}

function handleMessage(msg, sock, conn) {
  const requestId = msg.readInt32LE(4);
  const opCode = msg.readInt32LE(12);
  if (opCode === 2004) { // OP_QUERY, only used for the first isMaster of a connection
    const nsEnd = msg.indexOf(0, 20);
    const db = msg.toString('utf8', 20, nsEnd).split('.')[0];
    const start = nsEnd + 1 + 8; // skip numberToSkip, numberToReturn
    let query = BSON.deserialize(msg.subarray(start, start + msg.readInt32LE(start)), TYPED);
    if (query.$query) query = query.$query;
    const doc = runCommand({ ...query, $db: db }, conn);
    const fields = Buffer.alloc(20); // responseFlags, cursorID, startingFrom = 0; numberReturned = 1
    fields.writeInt32LE(1, 16);
    sock.write(Buffer.concat([header(36 + doc.length, requestId, 1), fields, doc]));
  } else if (opCode === 2013) { // OP_MSG
    const flags = msg.readUInt32LE(16);
    const end = flags & 1 ? msg.length - 4 : msg.length; // checksum present
    let body = {};
    const seqs = {};
    for (let pos = 20; pos < end;) {
      const kind = msg[pos++];
      const size = msg.readInt32LE(pos);
      if (kind === 0) {
        body = BSON.deserialize(msg.subarray(pos, pos + size), TYPED);
      } else { // kind 1: int32 size, cstring id, documents...
        const idEnd = msg.indexOf(0, pos + 4);
        const docs = (seqs[msg.toString('utf8', pos + 4, idEnd)] = []);
        for (let p = idEnd + 1; p < pos + size; p += msg.readInt32LE(p)) {
          const raw = Buffer.from(msg.subarray(p, p + msg.readInt32LE(p)));
          const doc = BSON.deserialize(raw, TYPED);
          rawOf.set(doc, raw);
          docs.push(doc);
        }
      }
      pos += size;
    }
    const doc = runCommand(Object.assign(body, seqs), conn);
    if (flags & 2) return; // moreToCome: the client wants no reply
    sock.write(Buffer.concat([header(21 + doc.length, requestId, 2013), Buffer.alloc(5), doc]));
  } else {
    sock.destroy();
  }
}

const server = net.createServer((sock) => {
  const conn = { id: ++lastConnectionId };
  let chunks = [];
  let have = 0;
  let first = true;
  sock.on('error', () => {});
  sock.on('data', (chunk) => {
    chunks.push(chunk);
    have += chunk.length;
    while (have >= 4 && !sock.destroyed) {
      if (chunks[0].length < 4) chunks = [Buffer.concat(chunks)];
      const head = chunks[0];
      const length = head.readInt32LE(0);
      const tls = first && head[0] === 0x16 && head[1] === 0x03;
      if (tls || length < 21 || length > MAX_MESSAGE) return sock.destroy(); // TLS ClientHello or garbage
      if (have < length) return;
      const all = chunks.length === 1 ? chunks[0] : Buffer.concat(chunks);
      chunks = all.length > length ? [all.subarray(length)] : [];
      have -= length;
      first = false;
      handleMessage(all.subarray(0, length), sock, conn);
    }
  });
});

fs.mkdirSync(dataDir, { recursive: true });
load();
server.listen(port, '127.0.0.1', () => console.log(`listening on 127.0.0.1:${server.address().port}`));
// Every write is saved synchronously before its reply, so there is nothing to flush on exit.
for (const signal of ['SIGTERM', 'SIGINT']) process.on(signal, () => process.exit(0));
