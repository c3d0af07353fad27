// Test helper: loads a fixture (an excerpt of the markup that the controls render, from
// shared/markup) into jsdom, with the client scripts that its script tags name read from
// aspnet_client/obvivia, and runs the page's scripts as a browser does.
const fs = require('node:fs');
const path = require('node:path');
const { JSDOM, VirtualConsole } = require('jsdom');

const scripts = path.join(__dirname, '..', '..', 'aspnet_client', 'obvivia');

function load(fixture, before = '') {
  const html = fs.readFileSync(path.join(__dirname, 'fixtures', fixture), 'utf8').replace(
    /<script language="JavaScript" src="\/aspnet_client\/obvivia\/(\w+\.js)"><\/script>/g,
    (tag, file) => '<script>' + fs.readFileSync(path.join(scripts, file), 'utf8') + '</script>');
  const errors = [];
  const virtualConsole = new VirtualConsole();
  virtualConsole.on('jsdomError', (e) => errors.push(e));
  const dom = new JSDOM('<!DOCTYPE html><html><body>' + before + html + '</body></html>',
    { runScripts: 'dangerously', virtualConsole });
  const window = dom.window;
  window.alert = (text) => window.alerts.push(text);
  window.alerts = [];
  const page = {
    window, document: window.document, errors,
    byId: (id) => window.document.getElementById(id),
    // A click as a mouse gives it: mousedown, mouseup, click.
    click(id, init = {}) {
      const element = typeof id === 'string' ? page.byId(id) : id;
      for (const type of ['mousedown', 'mouseup', 'click'])
        element.dispatchEvent(new window.MouseEvent(type, { bubbles: true, cancelable: true, ...init }));
    },
    // A typed key: keydown, then keypress for a character. Returns whether the page let it through.
    key(id, key, init = {}) {
      const element = page.byId(id);
      const keyCode = init.keyCode || key.toUpperCase().charCodeAt(0);
      let through = element.dispatchEvent(new window.KeyboardEvent('keydown', { bubbles: true, cancelable: true, key, keyCode, ...init }));
      if (through && key.length === 1 && !init.ctrlKey)
        through = element.dispatchEvent(new window.KeyboardEvent('keypress', { bubbles: true, cancelable: true, key, charCode: key.charCodeAt(0), keyCode: key.charCodeAt(0) }));
      return through;
    },
    visible: (id) => page.byId(id).style.visibility === 'visible',
  };
  return page;
}

module.exports = { load };
