// The JavaScript half of WasmJSHost: the few operations .NET cannot do on a JSObject by itself.
export function globalObject() { return globalThis; }
export function getProperty(target, name) { return target[name] ?? null; }
export function setProperty(target, name, value) { target[name] = value; }
export function call(target, name, args) {
    const fn = target[name];
    if (typeof fn !== "function") throw new TypeError(`${name} is not a function`);
    return fn.apply(target, args);
}
export async function callAsync(target, name, args) { return (await call(target, name, args)) ?? null; }
export function construct(ctor, args) { return Reflect.construct(ctor, args); }
export function createObject() { return {}; }
export function createArray(items) { return Array.from(items); }
export function createFunction(body) { return (...args) => body(args); }
export function isPromise(value) { return value instanceof Promise; }
export function toBytes(value) {
    return value instanceof ArrayBuffer ? new Uint8Array(value) : new Uint8Array(value.buffer, value.byteOffset, value.byteLength);
}
export function fromBytes(bytes) { return new Uint8Array(bytes); }
