// Part of the DayPilot stand-in: the client script of DayPilotScheduler and DayPilotMenu (plain ES5, no library),
// registered once per page. Drag an event to move it, drag its right edge to resize it, right-click it for the
// context menu, press and drag over free cells to select a range; each ends in __doPostBack(UniqueID, argument)
// with the arguments described at the top of DayPilotScheduler.cs. DayPilotLite.command(clientId, "navigate")
// posts a Command.
(function () {
    if (window.DayPilotLite) return;
    var D = window.DayPilotLite = { all: {} };
    var MIN = 60000, menuSource = null, openMenu = null;

    function pad(n) { return (n < 10 ? "0" : "") + n; }
    function parse(s) {
        var m = /^(\d{4})-(\d{2})-(\d{2})T(\d{2}):(\d{2}):(\d{2})$/.exec(s);
        return Date.UTC(+m[1], +m[2] - 1, +m[3], +m[4], +m[5], +m[6]);
    }
    function fmt(ms) {
        var d = new Date(ms);
        return d.getUTCFullYear() + "-" + pad(d.getUTCMonth() + 1) + "-" + pad(d.getUTCDate()) + "T" +
            pad(d.getUTCHours()) + ":" + pad(d.getUTCMinutes()) + ":" + pad(d.getUTCSeconds());
    }
    function post(uid, arg) { if (typeof window.__doPostBack === "function") window.__doPostBack(uid, arg); }
    function hasClass(el, c) { return el && el.className && (" " + el.className + " ").indexOf(" " + c + " ") >= 0; }
    function up(el, c, stop) { while (el && el !== stop) { if (hasClass(el, c)) return el; el = el.parentNode; } return null; }

    D.init = function (id, c) {
        var root = document.getElementById(id);
        if (!root) return;
        c.root = root;
        c.inner = root.firstChild;
        D.all[id] = c;
        if (c.sx >= 0) root.scrollLeft = c.sx;
        // Row headers stay at the left and headers at the top while the grid scrolls.
        var fixedLeft = [], fixedTop = [], all = c.inner.childNodes;
        for (var i = 0; i < all.length; i++) {
            if (hasClass(all[i], "dps-rowheader") || hasClass(all[i], "dps-corner")) fixedLeft.push(all[i]);
            if (hasClass(all[i], "dps-header") || hasClass(all[i], "dps-corner")) fixedTop.push(all[i]);
        }
        root.onscroll = function () {
            for (var i = 0; i < fixedLeft.length; i++) fixedLeft[i].style.left = root.scrollLeft + "px";
            for (i = 0; i < fixedTop.length; i++) fixedTop[i].style.top = (parseInt(fixedTop[i].getAttribute("data-top"), 10) + root.scrollTop) + "px";
        };
        for (i = 0; i < fixedTop.length; i++) fixedTop[i].setAttribute("data-top", parseInt(fixedTop[i].style.top, 10));
        root.onscroll();
        c.inner.onmousedown = function (ev) { return down(c, ev || window.event); };
        c.inner.oncontextmenu = function (ev) { return context(c, ev || window.event); };
    };

    D.command = function (id, command) {
        var c = D.all[id];
        if (c) post(c.uid, "Command|" + command);
    };

    function pos(c, ev) {
        var r = c.inner.getBoundingClientRect();
        return { x: ev.clientX - r.left, y: ev.clientY - r.top };
    }
    function rowAt(c, y) {
        for (var i = 0; i < c.rows.length; i++)
            if (y >= c.rows[i].t && y < c.rows[i].t + c.rows[i].h) return i;
        if (c.rows.length && y >= c.rows[c.rows.length - 1].t) return c.rows.length - 1;
        return c.rows.length ? 0 : -1;
    }
    function colAt(c, x) {
        var k = Math.floor((x - c.rhw) / c.cw);
        return Math.max(0, Math.min(c.cols.length - 1, k));
    }
    function cellStart(c, r, k) { return parse(c.rows[r].b) + c.cols[k] * MIN; }

    function box(c, cls, row, left, width) {
        var d = document.createElement("div");
        d.className = cls;
        d.style.top = c.rows[row].t + "px";
        d.style.height = c.rows[row].h + "px";
        d.style.left = (c.rhw + left) + "px";
        d.style.width = Math.max(2, width) + "px";
        c.inner.appendChild(d);
        return d;
    }

    // One drag at a time: f(move position) while the button is down, done(last position) when it is released.
    function drag(start, f, done) {
        var moved = false;
        function mm(ev) {
            if (!moved && Math.abs(ev.clientX - start.clientX) + Math.abs(ev.clientY - start.clientY) < 4) return;
            moved = true;
            f(ev);
        }
        function mu(ev) {
            document.removeEventListener("mousemove", mm, false);
            document.removeEventListener("mouseup", mu, false);
            done(ev, moved);
        }
        document.addEventListener("mousemove", mm, false);
        document.addEventListener("mouseup", mu, false);
    }

    function down(c, ev) {
        if (ev.button !== 0) return true;
        hideMenu();
        var t = ev.target || ev.srcElement, p = pos(c, ev), e = up(t, "dps-event", c.inner);
        if (up(t, "dps-header", c.inner) || up(t, "dps-rowheader", c.inner) || up(t, "dps-corner", c.inner)) return true;
        if (p.y < c.hh || p.x < c.rhw || !c.rows.length) return true;
        if (e) {
            var resizing = hasClass(ev.target || ev.srcElement, "dps-resize");
            if (resizing && c.resize && e.getAttribute("data-resize") === "1") startResize(c, e, ev);
            else if (!resizing && c.move && e.getAttribute("data-move") === "1") startMove(c, e, ev);
            if (ev.preventDefault) ev.preventDefault();
            return false;
        }
        if (c.range) {
            startRange(c, ev);
            if (ev.preventDefault) ev.preventDefault();
            return false;
        }
        return true;
    }

    function startMove(c, e, ev) {
        var p = pos(c, ev), r0 = rowAt(c, p.y), k0 = colAt(c, p.x);
        var s = parse(e.getAttribute("data-s")), en = parse(e.getAttribute("data-e"));
        var pre = +e.getAttribute("data-pre"), grab = k0 - Math.floor(+e.getAttribute("data-c"));
        var width = (en - s) / (c.dur * MIN) * c.cw, shadow = null, target = null;
        drag(ev, function (mv) {
            var q = pos(c, mv), r = rowAt(c, q.y), k = Math.max(0, colAt(c, q.x) - grab);
            target = { r: r, start: cellStart(c, r, k) - pre };
            if (!shadow) shadow = box(c, "dps-shadow", r, 0, width);
            shadow.style.top = c.rows[r].t + "px";
            shadow.style.height = c.rows[r].h + "px";
            shadow.style.left = (c.rhw + k * c.cw - pre / (c.dur * MIN) * c.cw) + "px";
        }, function (uev, moved) {
            if (shadow) c.inner.removeChild(shadow);
            if (!moved || !target) return;
            var res = c.rows[target.r].r;
            if (target.start === s && (res === "" || res === c.rows[r0].r)) return;
            post(c.uid, "Move|" + e.getAttribute("data-id") + "|" + fmt(target.start) + "|" + fmt(target.start + en - s) + "|" + res);
        });
    }

    function startResize(c, e, ev) {
        var p = pos(c, ev), r0 = rowAt(c, p.y);
        var s = parse(e.getAttribute("data-s")), en = parse(e.getAttribute("data-e"));
        var left = parseFloat(e.style.left) - c.rhw, shadow = null, end = null;
        drag(ev, function (mv) {
            var q = pos(c, mv), r = c.rows[r0].r === "" ? rowAt(c, q.y) : r0, k = colAt(c, q.x);
            end = cellStart(c, r, k) + c.dur * MIN;
            if (end <= s) end = s + c.dur * MIN;
            if (!shadow) shadow = box(c, "dps-shadow", r0, left, 0);
            var l = r === r0 ? left : 0;
            shadow.style.top = c.rows[r].t + "px";
            shadow.style.left = (c.rhw + l) + "px";
            shadow.style.width = Math.max(2, (k + 1) * c.cw - l) + "px";
        }, function (uev, moved) {
            if (shadow) c.inner.removeChild(shadow);
            if (!moved || end === null || end === en) return;
            post(c.uid, "Resize|" + e.getAttribute("data-id") + "|" + fmt(s) + "|" + fmt(end));
        });
    }

    function startRange(c, ev) {
        var p = pos(c, ev), r = rowAt(c, p.y), k0 = colAt(c, p.x), k1 = k0;
        var sel = box(c, "dps-selection", r, k0 * c.cw, c.cw);
        drag(ev, function (mv) {
            k1 = colAt(c, pos(c, mv).x);
            sel.style.left = (c.rhw + Math.min(k0, k1) * c.cw) + "px";
            sel.style.width = ((Math.abs(k1 - k0) + 1) * c.cw) + "px";
        }, function () {
            var a = Math.min(k0, k1), b = Math.max(k0, k1);
            post(c.uid, "Range|" + fmt(cellStart(c, r, a)) + "|" + fmt(cellStart(c, r, b) + c.dur * MIN) + "|" + c.rows[r].r);
        });
    }

    function context(c, ev) {
        var e = up(ev.target || ev.srcElement, "dps-event", c.inner);
        if (!e) return true;
        if (ev.preventDefault) ev.preventDefault();
        var menu = c.menu ? document.getElementById(c.menu) : null;
        if (!menu || e.getAttribute("data-rc") !== "1") return false;
        hideMenu();
        if (menu.parentNode !== document.body) document.body.appendChild(menu);
        menuSource = { uid: c.uid, id: e.getAttribute("data-id") };
        menu.onclick = menuClick;
        menu.style.left = ev.pageX + "px";
        menu.style.top = ev.pageY + "px";
        menu.style.display = "block";
        openMenu = menu;
        return false;
    }

    function menuClick(ev) {
        var item = up((ev || window.event).target, "dpm-item", this), src = menuSource;
        if (!item) return;
        hideMenu();
        var action = item.getAttribute("data-action");
        if (src && (action === "PostBack" || action === "Default"))
            post(src.uid, "Menu|" + src.id + "|" + item.getAttribute("data-command"));
    }

    function hideMenu() {
        if (openMenu) openMenu.style.display = "none";
        openMenu = null;
    }

    document.addEventListener("mousedown", function (ev) {
        if (openMenu && !up(ev.target, "dpm", null)) hideMenu();
    }, false);
    document.addEventListener("keydown", function (ev) { if (ev.keyCode === 27) hideMenu(); }, false);
})();
