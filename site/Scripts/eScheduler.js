/*
 * eScheduler.js: the client functions that the eScheduler pages' server code writes into markup, attributes,
 * registered script blocks and menu strings. Plain ES5, no libraries. General helpers live on the object eSch;
 * the functions the server calls by name are globals.
 * Popups (Allocation.aspx, Reallocation.aspx, other pages) open in an iframe on the page, so that the popup's
 * window.parent is the board (the allocation pages call window.parent.AllocateResource).
 */
var eSch = {
    root: '',         // site root, taken from this script's own address
    ctx: {},          // the segment a menu or drag was started on
    res: {},          // the technician a menu was opened on
    sel: [],          // the segments selected for a drop: {order, seg, line, bo, id}
    drag: null,       // an allocated chip being dragged to another cell
    lastEvt: null,    // the event of the last ShowSOSOptions1* call (WOMenu gets no event)
    menuEvt: null,    // the event that opened the menu
    mouseX: 0,
    mouseY: 0
};

(function () {
    var s = document.currentScript, all;
    if (!s) { all = document.getElementsByTagName('script'); s = all[all.length - 1]; }
    eSch.root = (s && s.src ? s.src : '/Scripts/eScheduler.js').replace(/Scripts\/eScheduler\.js(\?.*)?$/i, '');
})();

/* ---------- general helpers ---------- */

eSch.esc = function (t) {
    return String(t === null || t === undefined ? '' : t).replace(/&/g, '&amp;').replace(/</g, '&lt;')
        .replace(/>/g, '&gt;').replace(/"/g, '&quot;');
};

// A text from the server's resources: the variable registered in "InitVar", or the fallback.
eSch.text = function (name, fallback) {
    return typeof window[name] === 'string' ? window[name] : fallback;
};

// The input whose name (UniqueID) is id or ends with "$" + id.
eSch.field = function (id) {
    var els = document.getElementsByTagName('input'), i, n;
    for (i = 0; i < els.length; i++) {
        n = els[i].name || '';
        if (n === id || n.slice(-id.length - 1) === '$' + id) return els[i];
    }
    return null;
};

eSch.whenReady = function (fn) {
    if (document.readyState === 'loading') document.addEventListener('DOMContentLoaded', fn); else fn();
};

// Sets hdnfld (the action Page_Load reads) and posts back. With no target the hidden field itself is the
// target, which is inside the UpdatePanel, so the post is an asynchronous one; '' makes a full postback.
eSch.postBack = function (action, target) {
    var f = eSch.field('hdnfld');
    if (f) f.value = action;
    __doPostBack(target === undefined ? (f ? f.name : '') : target, '');
};

eSch.isRight = function (e) { return !!e && (e.button === 2 || e.which === 3); };

// A div of its own, created on first use.
eSch.box = function (id, css) {
    var d = document.getElementById(id);
    if (!d) {
        d = document.createElement('div');
        d.id = id;
        d.style.cssText = css || 'position:absolute;z-index:1000;background:#fff;border:1px solid #888;padding:4px;display:none;';
        document.body.appendChild(d);
    }
    return d;
};

eSch.place = function (d, e) {
    d.style.left = ((e && e.pageX !== undefined ? e.pageX : eSch.mouseX) + 12) + 'px';
    d.style.top = ((e && e.pageY !== undefined ? e.pageY : eSch.mouseY) + 12) + 'px';
};

eSch.hide = function (id) {
    var d = document.getElementById(id);
    if (d) d.style.display = 'none';
};

// The server's menu texts: spaces sent as "~~" and apostrophes as "#".
eSch.unmangle = function (t) { return String(t || '').replace(/~~/g, ' ').replace(/#/g, "'"); };

// Each '#'-separated entry of a list, split on '~'.
eSch.each = function (list, fn) {
    var a = String(list || '').split('#'), i;
    for (i = 0; i < a.length; i++) if (a[i]) fn(a[i].split('~'));
};

eSch.errText = function (err) { return err && err.get_message ? err.get_message() : String(err || ''); };

/* ---------- info panel, messages, menus, tooltips ---------- */

// Shows a title and rows [label, value] (values escaped) plus optional markup in the info panel.
eSch.showInfo = function (title, rows, html) {
    var d = eSch.box('eSchInfo', 'position:fixed;right:10px;top:10px;z-index:950;background:#fff;border:1px solid #888;' +
        'padding:6px;max-width:480px;max-height:80%;overflow:auto;'), s = '', i;
    s += '<a href="javascript:void(0)" onclick="eSch.hide(\'eSchInfo\');return false;" style="float:right">' +
        eSch.esc(eSch.text('lblClose', 'Close')) + '</a><b>' + eSch.esc(title) + '</b><table>';
    for (i = 0; rows && i < rows.length; i++)
        if (rows[i][1] !== undefined && rows[i][1] !== null && rows[i][1] !== '')
            s += '<tr><td>' + eSch.esc(rows[i][0]) + '</td><td>' + eSch.esc(rows[i][1]) + '</td></tr>';
    d.innerHTML = s + '</table>' + (html || '');
    d.style.display = 'block';
};

eSch.showMessage = function (text) { eSch.showInfo(text || '', []); };

// Shows menu markup (the server's "<a href=javascript:...>" lists) at the mouse.
eSch.showMenu = function (e, title, html) {
    var d;
    if (!html) return;
    d = eSch.box('eSchMenu');
    d.innerHTML = (title ? '<b>' + eSch.esc(title) + '</b><br/>' : '') + html;
    eSch.place(d, e);
    d.style.display = 'block';
    eSch.menuEvt = e;
};

document.addEventListener('mousemove', function (e) {
    var t = document.getElementById('eSchTip'), s = document.getElementById('eSchSel');
    eSch.mouseX = e.pageX;
    eSch.mouseY = e.pageY;
    if (t && t.style.display === 'block') eSch.place(t, e);
    if (s && s.style.display === 'block') eSch.place(s, e);
});
document.addEventListener('mousedown', function (e) {
    var d = document.getElementById('eSchMenu');
    if (d && e !== eSch.menuEvt && !d.contains(e.target)) d.style.display = 'none';
});
document.addEventListener('contextmenu', function (e) {
    var d = document.getElementById('eSchMenu');
    if (d && d.style.display === 'block') e.preventDefault();
});
document.addEventListener('click', function (e) {
    var d = document.getElementById('eSchMenu'), t = e.target, s;
    if (d && d.contains(t)) setTimeout(function () { eSch.hide('eSchMenu'); }, 0);
    if (t && t.name && /\$btnSearchServiceOrder$/.test(t.name)) {
        s = eSch.field('hndIsGlobalSrch');   // the search button's own handler fills the order panel
        if (s) s.value = '1';
    }
}, true);
document.addEventListener('mouseup', function () { eSch.drag = null; });
document.addEventListener('keydown', function (e) {
    var t = e.target, b;
    if (e.keyCode === 13 && t && t.name && /\$txtSearchServiceOrder$/.test(t.name)) {
        b = eSch.field('btnSearchServiceOrder');
        if (b) { e.preventDefault(); b.click(); }
    }
});

function BTT(html) {
    var t = eSch.box('eSchTip', 'position:absolute;z-index:1001;background:#ffffe1;border:1px solid #888;padding:3px;' +
        'max-width:400px;display:none;');
    t.innerHTML = html;
    t.style.display = 'block';
    eSch.place(t, null);
}

function UnTip() { eSch.hide('eSchTip'); }

// Closes the tooltip and shows the given menu markup (the assignment report link).
function CloseTT(html) {
    UnTip();
    eSch.showMenu(window.event, '', html);
}

function Glow(el) { el.style.outline = '2px solid #f90'; }

function UnGlow(el) { el.style.outline = ''; }

function SucessMail(msg) { eSch.showMessage(msg); }

function FailureMail(msg) { eSch.showMessage(msg); }

/* ---------- popups ---------- */

eSch.openPopup = function (url, title, w, h) {
    var d;
    eSch.closePopup();
    d = document.createElement('div');
    d.id = 'eSchPopup';
    d.style.cssText = 'position:fixed;left:20px;top:20px;z-index:900;background:#fff;border:1px solid #888;padding:4px;';
    d.innerHTML = '<div><a href="javascript:void(0)" onclick="eSch.closePopup();return false;" style="float:right">' +
        eSch.esc(eSch.text('lblClose', 'Close')) + '</a><b>' + eSch.esc(title || '') + '</b></div>' +
        '<iframe src="' + eSch.esc(url) + '" style="border:0;width:' + (w || 1000) + 'px;height:' + (h || 560) + 'px"></iframe>';
    document.body.appendChild(d);
};

eSch.closePopup = function () {
    var d = document.getElementById('eSchPopup');
    if (d) d.parentNode.removeChild(d);
};

function OpenPopUp(url, w, h) { eSch.openPopup(url, url, w, h); }

function CloseAllPopupAfterSessionTimeout() {
    var top = window.top || window;
    eSch.closePopup();
    if (top.eSch && top !== window) top.eSch.closePopup();
    top.location.href = eSch.root + 'User/LoginForm.aspx';
}

/* ---------- technician week matrix ---------- */

// The values of the matrix cell's hidden field ("StartDate=..&RID=..&RName=..&AllocDt=M:D:Y&PastDt=..&isHol=..
// &SOS=order-seg-line$HH:mm$HH:mm,..&ShftHrs=..&EmpList=..") for any element inside the cell.
eSch.cellInfo = function (el) {
    var td = el, h, i, j, p, v = null;
    for (; td && !v; td = td.parentNode) {
        if (td.tagName !== 'TD') continue;
        for (h = td.firstChild; h && !v; h = h.nextSibling)
            if (h.tagName === 'INPUT' && h.type === 'hidden' && h.value.indexOf('StartDate=') === 0) v = h.value;
    }
    if (!v) return null;
    p = {};
    h = v.split('&');
    for (i = 0; i < h.length; i++) {
        j = h[i].indexOf('=');
        if (j > 0) p[h[i].substring(0, j)] = h[i].substring(j + 1);
    }
    return p;
};

// All cells' values, or those of one technician.
eSch.cells = function (rid) {
    var h = document.getElementsByTagName('input'), out = [], i, c;
    for (i = 0; i < h.length; i++)
        if (h[i].type === 'hidden' && h[i].value.indexOf('StartDate=') === 0) {
            c = eSch.cellInfo(h[i]);
            if (c && (!rid || c.RID === rid)) out.push(c);
        }
    return out;
};

// "M:D:Y" and "HH:mm" as "yyyy/MM/dd HH:mm": no '-', which DeallocateSOS splits on.
eSch.dateTime = function (allocDt, hhmm) {
    var d = String(allocDt || '').split(':');
    if (d.length < 3) return '';
    return d[2] + '/' + (d[0].length < 2 ? '0' : '') + d[0] + '/' + (d[1].length < 2 ? '0' : '') + d[1] + ' ' + hhmm;
};

// Start and end of an assignment ("order-seg-line") on the cell's day.
eSch.cellTimes = function (c, key) {
    var a = String((c && c.SOS) || '').split(','), i, p;
    for (i = 0; i < a.length; i++)
        if (a[i].indexOf(key + '$') === 0) {
            p = a[i].split('$');
            return [eSch.dateTime(c.AllocDt, p[1]), eSch.dateTime(c.AllocDt, p[2])];
        }
    return [];
};

eSch.checkDay = function (c, holidayMsg, pastMsg) {
    if (c.PastDt === '0') { alert(pastMsg); return false; }
    if (c.isHol === '0' && !confirm(holidayMsg + '\n' + eSch.text('msgProcessAlloc', ''))) return false;
    return true;
};

// The allocation popup for a technician and day, with extra query values.
eSch.openAllocation = function (c, extra) {
    var q = 'AllocDt=' + encodeURIComponent(c.AllocDt || '') + '&RID=' + encodeURIComponent(c.RID || '') +
        '&ShftHrs=' + encodeURIComponent(c.ShftHrs || '00:00-00:00') + '&EmpList=' + encodeURIComponent(c.EmpList || ''), k;
    for (k in extra) if (extra.hasOwnProperty(k)) q += '&' + k + '=' + encodeURIComponent(extra[k]);
    eSch.openPopup('Allocation.aspx?' + q, (c.RName || '') + ' ' + (c.StartDate || ''));
};

// The ticked technician-view service centres as the quoted list the pages query with.
eSch.scList = function () {
    var b = document.getElementsByName('techViewSC'), a = [], i;
    for (i = 0; i < b.length; i++) if (b[i].checked) a.push("'" + b[i].value + "'");
    return a.join(',');
};

eSch.openReallocation = function (c, extra, title) {
    var q = 'AllocDt=' + encodeURIComponent(c.AllocDt || '') + '&serviceCenterList=' + encodeURIComponent(eSch.scList()), k;
    for (k in extra) if (extra.hasOwnProperty(k)) q += '&' + k + '=' + encodeURIComponent(extra[k]);
    eSch.openPopup('Reallocation.aspx?' + q, title || c.StartDate || '');
};

// Double click on a day cell: the technician's day in the allocation popup.
function doubleclick(el, holidayMsg, pastMsg) {
    var c = eSch.cellInfo(el);
    if (c && eSch.checkDay(c, holidayMsg, pastMsg)) eSch.openAllocation(c, {});
}

// Mouse up on a day cell: drops the selected work orders, or an allocated order dragged from another cell.
function DragDropFromTree(el, holidayMsg, pastMsg) {
    var c = eSch.cellInfo(el), d = eSch.drag, s = eSch.sel, moved = !!d && d.cellEl !== el, q, i, o = [], g = [], l = [], b = [];
    if (!c || eSch.isRight(window.event)) return;
    if (moved) {
        q = { ServiceOrders: d.order, ServiceSegNos: d.seg, LineNos: d.line, InternalDrop: 'true',
            OldStartDate: d.start, OldEndDate: d.end, OldRID: d.rid };
    } else if (s.length) {
        for (i = 0; i < s.length; i++) { o.push(s[i].order); g.push(s[i].seg); l.push(s[i].line); b.push(s[i].bo); }
        q = { ServiceOrders: o.join(','), ServiceSegNos: g.join(','), LineNos: l.join(','), BackOrder: b.join(','),
            InternalDrop: 'false' };
    } else return;
    eSch.drag = null;
    if (!eSch.checkDay(c, holidayMsg, pastMsg)) return;
    if (!moved) eSch.clearSel();
    hideSOSLabel();
    eSch.openAllocation(c, q);
}

// Mouse down on an allocated order in the matrix: remembers it for the menu and for a drag to another cell.
function showSOSOptionsStartEndTime(e, el, orderSeg, line, start, end, partsShort, status) {
    var c = eSch.cellInfo(el) || {}, i = orderSeg.lastIndexOf('-'), t = eSch.cellTimes(c, orderSeg + '-' + line), p = el;
    while (p && !(p.getAttribute && p.getAttribute('onmouseup'))) p = p.parentNode;
    eSch.ctx = { order: orderSeg.substring(0, i), seg: orderSeg.substring(i + 1), line: line, rid: c.RID || '',
        rname: c.RName || '', start: t[0] || start, end: t[1] || end, status: status, partsShort: partsShort, cell: c };
    eSch.lastEvt = e;
    eSch.drag = eSch.isRight(e) ? null : { cellEl: p, order: eSch.ctx.order, seg: eSch.ctx.seg, line: line,
        start: eSch.ctx.start, end: eSch.ctx.end, rid: eSch.ctx.rid };
}

function WOMenu1(e, title) {
    if (eSch.isRight(e)) eSch.showMenu(e, title, window.sosMenu1);
}

function showResourceOptions(e, el, rid, name) {
    eSch.res = { rid: rid, name: name };
    eSch.lastEvt = e;
}

function RscMnu(e, name) { eSch.showMenu(e, name, window.RscMenu); }

function ShowPendingAssign(rid) {
    var c = eSch.cells(rid);
    if (c.length) eSch.openAllocation(c[0], {});
}

// Click on a day header: the reallocation board (one day, all technicians) for that day.
function ShowDailyView(header) {
    var c = eSch.cells(), i;
    for (i = 0; i < c.length; i++) if (c[i].StartDate === header) { eSch.openReallocation(c[i], {}, header); return; }
}

/* ---------- matrix menu (sosMenu1) ---------- */

function DeallocSOS(msg) {
    var c = eSch.ctx, f = eSch.field('hdnSOSDetails'), h = eSch.field('hdnfld');
    if (!c.order || !f || !confirm(eSch.unmangle(msg))) return;
    // DeallocateSOS splits on '#' and '-': [0] order [1] segment [2] line [4] resource [5] start [6] end [8] status.
    f.value = c.order + '-' + c.seg + '-' + c.line + '##' + c.rid + '#' + c.start + '#' + c.end + '##' + c.status;
    eSch.postBack('WODealloc', h ? h.name.replace(/hdnfld$/, 'lnkSOSDeallocate') : '');
}

function ReAlloc(title) {
    var c = eSch.ctx;
    if (c.cell) eSch.openReallocation(c.cell, { RID: c.rid, RName: c.rname, ServiceOrders: c.order, ServiceSegNos: c.seg,
        LineNos: c.line }, eSch.unmangle(title));
}

function ShowResourceList() {
    if (eSch.ctx.cell) eSch.openAllocation(eSch.ctx.cell, {});
}

function ResendAllocMail() {
    var c = eSch.ctx;
    if (!c.order || !window.PageMethods) return;
    PageMethods.SendAllocationMail(c.order + '-' + c.seg, c.rid, c.line,
        function () { SucessMail(eSch.text('msgAlloc', '')); }, function (err) { FailureMail(eSch.errText(err)); });
}

/* ---------- details (menus of the order panel, the matrix, the technicians) ---------- */

eSch.where = function (lat, lng) { return lat || lng ? '  (' + lat + ', ' + lng + ')' : ''; };

eSch.address = function (s) {
    return [s.WorksiteAddress, s.WorksiteAddress2, s.WorksiteCity, s.WorksiteState, s.WorksiteZipcode, s.WorksiteCountry]
        .join(' ').replace(/\s+/g, ' ').replace(/^\s|\s$/g, '');
};

// A segment's details: what the menu was opened on, then what GetSOSDetailsMapView returns for it.
eSch.showSegment = function (c, customer, title) {
    var key = c.order + '-' + c.seg, base = [[eSch.text('SOSegment', 'SO Segment'), key], [eSch.text('StartDate', 'Start Date'), c.start],
        [eSch.text('EndDate', 'End Date'), c.end], [eSch.text('tdTechnician', 'Technician'), c.rname || c.rid]];
    title = title || eSch.text('Details', 'Details');
    if (!c.order) return;
    eSch.showInfo(title, base);
    if (!window.PageMethods) return;
    PageMethods.GetSOSDetailsMapView(function (list) {
        var i, s;
        for (i = 0; list && i < list.length; i++) {
            s = list[i];
            if (String(s.ServiceOrderNumber).replace(/\s/g, '') + '-' + s.ServiceOrderSegmentNumber !== key) continue;
            eSch.showInfo(title, customer ? [[eSch.text('SOSegment', 'SO Segment'), key],
                [eSch.text('CustomerName', 'Customer Name'), s.CustomerName], ['', s.CustomerCode],
                [eSch.text('WorkAddr', 'Work Address'), eSch.address(s)], ['', s.CustomerContactName]] :
                base.concat([[eSch.text('Status', 'Status'), s.SegmentStatusDesc], [eSch.text('CustomerName', 'Customer Name'), s.CustomerName],
                    ['', s.SegmentDesc], [eSch.text('EstStartTime', 'Est. Start Time'), s.StartTime],
                    [eSch.text('EstEndTime', 'Est. End Time'), s.EndTime], [eSch.text('WorkAddr', 'Work Address'), eSch.address(s)],
                    [eSch.text('UnitNumber', 'Unit Number'), s.UnitNumber], [eSch.text('Model', 'Model'), s.ModelNumber],
                    [eSch.text('Serial', 'Serial Number'), s.SerialNumber], [eSch.text('CustMach', 'Customer Machine'), s.CustMachine]]));
            return;
        }
    }, function (err) { eSch.showInfo(title, base.concat([['', eSch.errText(err)]])); });
};

// A technician's details from GetEmployeeLocationsDetails (location only for "show on map").
eSch.showTech = function (r, mapOnly) {
    var title = r.name || r.rid, base = [[eSch.text('EmployeeID', 'Employee ID'), r.rid]];
    if (!r.rid) return;
    eSch.showInfo(title, base);
    if (!window.PageMethods) return;
    PageMethods.GetEmployeeLocationsDetails(function (list) {
        var i, e, j, so = '';
        for (i = 0; list && i < list.length; i++) {
            e = list[i];
            if (String(e.EmployeeCode).replace(/^\s+|\s+$/g, '') !== r.rid) continue;
            for (j = 0; !mapOnly && e.ServiceOrderList && j < e.ServiceOrderList.length; j++)
                so += '<li>' + eSch.esc(e.ServiceOrderList[j].ServiceOrderNumber + '-' + e.ServiceOrderList[j].ServiceOrderSegmentNumber +
                    ' ' + e.ServiceOrderList[j].StartTime + ' - ' + e.ServiceOrderList[j].EndTime + ' ' + (e.ServiceOrderList[j].WorksiteAddress || '')) + '</li>';
            eSch.showInfo(title, (mapOnly ? base : base.concat([[eSch.text('ServiceCenter', 'Service Center'), e.ServiceCenterDesc || e.ServiceCenter],
                [eSch.text('Foreman', 'Foreman'), e.FormanName || e.Foreman]])).concat([['Latitude', e.Latitude], ['Longitude', e.Longitude],
                [eSch.text('LocationUpdated', 'Location updated on'), e.LastUpdatedOn]]),
                so ? '<b>' + eSch.esc(eSch.text('AssignedSOMapView', 'Assigned Service Orders')) + '</b><ul>' + so + '</ul>' : '');
            return;
        }
    }, function (err) { eSch.showInfo(title, base.concat([['', eSch.errText(err)]])); });
};

function ShowSOSOptions1(e, el, order, seg, start, end) {
    eSch.ctx = { order: order, seg: seg, start: start, end: end };
    eSch.lastEvt = e;
}

function ShowSOSOptions1Recent(e, el, order, seg, line, resource, start, end) {
    eSch.ctx = { order: order, seg: seg, line: line, rname: resource, start: start, end: end };
    eSch.lastEvt = e;
}

function WOMenu(title) {
    if (eSch.isRight(eSch.lastEvt)) eSch.showMenu(eSch.lastEvt, title, window.sosMenu);
}

function WOMenuRecent(title) {
    if (eSch.isRight(eSch.lastEvt)) eSch.showMenu(eSch.lastEvt, title, window.sosMenuRecent);
}

// The recent-orders row passes an option that would take "resend" off its menu; it is always empty.
function setAllocationDeallocationOption(option) { eSch.menuOption = option; }

function removeResendOption(option) {
    var d = document.getElementById('eSchMenu'), a, i;
    if (!option || !d) return;
    a = d.getElementsByTagName('a');
    for (i = a.length - 1; i >= 0; i--) if (/ResendAllocMail/.test(a[i].href)) a[i].parentNode.removeChild(a[i]);
}

function ShowAllDetailsTab() { eSch.showSegment(eSch.ctx, false); }

function ShowDetailsFromTabUsingHdnField() { eSch.showSegment(eSch.ctx, false); }

function ShowCustomerDetails1() { eSch.showSegment(eSch.ctx, true); }

function ShowTechnicianAllDetailsTab() { eSch.showTech(eSch.res, false); }

function showTechnicianOnMap() { eSch.showTech(eSch.res, true); }

// Suitable technicians: HighlightSuitableResource reads the order and segment from hdnNewSOSDetails.
function GetSuitableMech() {
    var c = eSch.ctx, f = eSch.field('hdnNewSOSDetails');
    if (!c.order || !f) return;
    f.value = c.order + '-' + c.seg;
    eSch.postBack('SuitMech');
}

/* ---------- order panel: selection for a drop ---------- */

eSch.addSel = function (order, info, id, toggle) {
    var p = String(info).split(';'), k = p[0].split(':'), v = (p[1] || '').split(','), seg, line, i;
    if (k.length > 2) { order = k[0]; seg = k[1]; line = k[2]; } else { seg = k[0]; line = k[1]; }
    for (i = 0; i < eSch.sel.length; i++)
        if (eSch.sel[i].order === order && eSch.sel[i].seg === seg) { if (toggle) eSch.sel.splice(i, 1); return; }
    // BackOrder: the short parts quantity ("segment:line;expired,scheduled,short,estimated"), whole numbers.
    eSch.sel.push({ order: order, seg: seg, line: line || '0', bo: v.length > 3 ? Math.ceil(parseFloat(v[2]) || 0) : 0, id: id });
};

eSch.marked = [];

eSch.markSel = function () {
    var i, el;
    for (i = 0; i < eSch.marked.length; i++) eSch.marked[i].style.outline = '';
    eSch.marked = [];
    for (i = 0; i < eSch.sel.length; i++) {
        el = document.getElementById(eSch.sel[i].id);
        while (el && el.type === 'hidden') { el = el.parentNode; while (el && el.tagName !== 'TR') el = el.parentNode; }
        if (el) { el.style.outline = '2px solid #1e90ff'; eSch.marked.push(el); }
    }
};

eSch.clearSel = function () {
    eSch.sel = [];
    eSch.markSel();
};

// Left mouse down on an order or a segment: selects it (Ctrl adds to the selection) for a drop on a day cell.
function GetSegment(e, id, order, info) {
    e = e || window.event;
    if (eSch.isRight(e)) return;
    if (!e.ctrlKey) eSch.clearSel();
    if (e.preventDefault) e.preventDefault();
    if (info) {
        eSch.addSel(order, info, id, e.ctrlKey);
        eSch.markSel();
    } else if (window.PageMethods) {
        PageMethods.Getsegment(order, function (res) {
            var a = String(res || '').split('#'), i;      // "order:segment:line;expired,scheduled,short,estimated#..."
            for (i = 0; i < a.length; i++) if (a[i]) eSch.addSel('', a[i], id, false);
            eSch.markSel();
        });
    }
}

// The same for a row of the segment list, whose cell holds the "order:segment:line;..." hidden field.
function reg4DD(id, e) {
    var el = document.getElementById(id), h = el ? el.parentNode.getElementsByTagName('input') : [], i;
    for (i = 0; i < h.length; i++)
        if (h[i].type === 'hidden' && /^[^:]+:[^:]+:[^;]*;/.test(h[i].value)) { GetSegment(e, id, '', h[i].value); return; }
}

function setSelectionMessage(msg) { eSch.selTitle = msg; }

function showSelectedOrders(e, title) {
    var d, i, s = '';
    if (!eSch.sel.length) return;
    for (i = 0; i < eSch.sel.length; i++) s += '<br/>' + eSch.esc(eSch.sel[i].order + '-' + eSch.sel[i].seg);
    d = eSch.box('eSchSel', 'position:absolute;z-index:999;background:#eef;border:1px solid #888;padding:3px;display:none;');
    d.innerHTML = '<b>' + eSch.esc(title || eSch.selTitle || '') + '</b>' + s;
    eSch.place(d, e);
    d.style.display = 'block';
}

function hideSOSLabel() { eSch.hide('eSchSel'); }

function MaintainSelection() { eSch.markSel(); }

function clearDataBeforePageChange() {
    eSch.clearSel();
    return true;
}

function switchViews(img, divId) {
    var d = document.getElementById(divId);
    if (!d) return;
    d.style.display = d.style.display === 'none' ? '' : 'none';
    if (img) img.alt = d.style.display === 'none' ? '+' : '-';
}

function switchViews_ExpandAll(imgId, divId) {
    var d = document.getElementById(divId), img = document.getElementById(imgId);
    if (d) d.style.display = '';
    if (img) img.alt = '-';
}

/* ---------- order panel: notifications, warranty, weather ---------- */

// The bell of a segment shows or hides its list of notifications; a mouse down in the list stays in the list.
function ShowNotification(el, e) {
    var ul = null, c = el.parentNode ? el.parentNode.getElementsByTagName('ul') : [];
    if (el.tagName !== 'LI' && c.length) {
        ul = c[0];
        ul.style.display = ul.style.display === 'none' ? '' : 'none';
    }
    if (e && e.stopPropagation) e.stopPropagation();
}

function ShowBkOrderedPrts(order, seg, start, end) {
    eSch.showInfo(eSch.text('bkPrtTT', 'Back ordered parts'), [[eSch.text('SOSegment', 'SO Segment'), order + '-' + seg],
        [eSch.text('StartDate', 'Start Date'), start], [eSch.text('EndDate', 'End Date'), end]]);
}

function ShowWarrantyOrServicePlanningTab(order, seg, start, end, kind, unit) {
    eSch.showSegment({ order: order, seg: seg, start: start, end: end }, false,
        (kind === 'warranty' ? 'Warranty' : 'Service planning') + (unit ? ' (' + unit + ')' : ''));
}

// The weather service is outside; shows the place and time the weather would be for.
function GetWeather(orderSeg, company, serviceCenter, unit, date, time) {
    var rows = [[eSch.text('SOSegment', 'SO Segment'), orderSeg], [eSch.text('UnitNumber', 'Unit Number'), unit],
        [eSch.text('msgDt', 'Date'), date + ' ' + time + ' UTC'], ['', 'The weather service is not available.']];
    eSch.showInfo('Weather', rows);
    if (!unit || !window.PageMethods) return;
    PageMethods.GetEquipmentlocation(function (list) {
        var i;
        for (i = 0; list && i < list.length; i++)
            if (list[i].UnitNumber === unit)
                eSch.showInfo('Weather', rows.concat([[eSch.text('EquipmentAddress', 'Equipment Address'), list[i].EquipmentAddress],
                    ['Latitude', list[i].Latitude], ['Longitude', list[i].Longitude]]));
    });
}

function GetWeatherInfo(orderSeg, company, serviceCenter, unit, date, time) {
    GetWeather(orderSeg, company, serviceCenter, unit, date, time);
}

/* ---------- filters, service centres, search ---------- */

// The header filter boxes in the order Page_Load reads hdnHdrFilter (values at the even places after a split on
// '~' and '^').
eSch.hdrFilters = ['txtOrderHdrFilter', 'txtCustomerHdrFilter', 'txtModelHdrFilter', 'txtSerialHdrFilter',
    'txtServiceCenterHdrFilter', 'txtSOHdrFilter', 'txtEquipHdrFilter', 'txtForemanHdrFilter', 'txtWorkSiteAddressHdrFilter',
    'txtInvCustomerHdrFilter', 'txtOrderStatusHdrFilter', 'txtUnitHdrFilter', 'txtCustUnitHdrFilter'];

eSch.setHdrFilter = function () {
    var f = eSch.field('hdnHdrFilter'), a = [], i, t;
    for (i = 0; i < eSch.hdrFilters.length; i++) {
        t = eSch.field(eSch.hdrFilters[i]);
        a.push(t ? t.value.replace(/[~\^]/g, '') : '');
    }
    if (f) f.value = a.join('~^');
};

eSch.onFilterInput = function (e) {
    if (e.target && e.target.name && /HdrFilter$/.test(e.target.name)) eSch.setHdrFilter();
};
document.addEventListener('input', eSch.onFilterInput, true);
document.addEventListener('change', eSch.onFilterInput, true);

// After "fetch all": empties the header filter boxes and the filter fields.
function SetClrFilterValue() {
    var i, t, f = eSch.field('hdnClrFilterVal');
    for (i = 0; i < eSch.hdrFilters.length; i++) { t = eSch.field(eSch.hdrFilters[i]); if (t) t.value = ''; }
    eSch.setHdrFilter();
    if (f) f.value = '';
}

function setHiddenFieldValue(id, value) {
    eSch.whenReady(function () { var el = document.getElementById(id); if (el) el.value = value; });
}

eSch.checkAll = function (name, on) {
    var b = document.getElementsByName(name), i;
    for (i = 0; i < b.length; i++) b[i].checked = on;
};

eSch.syncAll = function (name, allName) {
    var b = document.getElementsByName(name), a = document.getElementsByName(allName), on = b.length > 0, i;
    for (i = 0; i < b.length; i++) if (!b[i].checked) on = false;
    for (i = 0; i < a.length; i++) a[i].checked = on;
};

// Ticks the boxes of the listed centres ("SC1,SC2").
eSch.keepChecked = function (name, allName, list) {
    eSch.whenReady(function () {
        var codes = ',' + String(list || '').replace(/\s/g, '') + ',', b = document.getElementsByName(name), i;
        if (codes === ',,') return;
        for (i = 0; i < b.length; i++) b[i].checked = codes.indexOf(',' + b[i].value + ',') >= 0;
        eSch.syncAll(name, allName);
    });
};

function ChkAll(cb) { eSch.checkAll('workOrderPanelSC', cb.checked); }

function ChkAllMulti(cb) { eSch.checkAll('techViewSC', cb.checked); }

function FillServiceCenter(cb) {
    if (cb.name === 'techViewSC') eSch.syncAll('techViewSC', 'chkcenterMultiAll'); else eSch.syncAll('workOrderPanelSC', 'chkcenter');
}

function MaintainCheckboxStateTechView(list) { eSch.keepChecked('techViewSC', 'chkcenterMultiAll', list); }

function MaintainCheckboxStateWorkPanel(list) { eSch.keepChecked('workOrderPanelSC', 'chkcenter', list); }

// Change company (typed) or branch (one of the service centres listed on the page). Page_Load splits hdnfld on ','
// and tests the first part for "company"/"branch": "SwitchCompany,<co>" / "SwitchBranch,<code>,<desc>".
// A full postback, so the master's branch label changes too.
function RenderChangeCompany(msg) {
    var b = document.getElementsByName('workOrderPanelSC'), s = '', i, desc;
    eSch.branches = [];
    for (i = 0; i < b.length; i++) {
        desc = (b[i].parentNode.textContent || '').replace(/\[[^\]]*\]\s*$/, '').replace(/,/g, ' ').replace(/^\s+|\s+$/g, '');
        eSch.branches.push([b[i].value, desc]);
        s += '<li><a href="javascript:void(0)" onclick="eSch.switchTo(\'branch\',' + i + ');return false;">' +
            eSch.esc(desc + ' [' + b[i].value + ']') + '</a></li>';
    }
    eSch.showInfo(eSch.text('lblChangeCompany', 'Change Company'), [], '<div>' + eSch.esc(msg) + '</div>' +
        '<input type="text" id="eSchCompany" size="8"/> <input type="button" value="OK" onclick="eSch.switchTo(\'company\');"/>' +
        (s ? '<div><b>' + eSch.esc(eSch.text('lblChangeBranch', 'Change Branch')) + '</b><ul>' + s + '</ul></div>' : ''));
}

eSch.switchTo = function (kind, i) {
    var v, c = document.getElementById('eSchCompany');
    if (kind === 'branch') v = 'SwitchBranch,' + eSch.branches[i][0] + ',' + eSch.branches[i][1];
    else if (c && c.value.replace(/[\s,]/g, '')) v = 'SwitchCompany,' + c.value.replace(/[\s,]/g, '');
    if (v) eSch.postBack(v, '');
};

/* ---------- notifications, reports ---------- */

function OpenNotificationGrid() {
    var title = eSch.text('tdNotification', 'Notifications');
    if (!window.PageMethods) return;
    PageMethods.GetNotificationData(function (list) {
        var s = '', i, n;
        for (i = 0; list && i < list.length; i++) {
            n = list[i];
            s += '<li>' + eSch.esc([n.CreationDate, n.SONo + (n.SOSNo ? '-' + n.SOSNo : ''), n.TechnicianCode, n.NotificationMessage].join(' ')) + '</li>';
        }
        eSch.showInfo(title, [], '<ul>' + s + '</ul>');
    }, function (err) { eSch.showInfo(title, [['', eSch.errText(err)]]); });
}

// Pages these open (monthly calendar, assignment and over-allocation reports) are not part of this site.
eSch.notHere = function (what) { eSch.showMessage(what + ': this view is not part of this site.'); };

function ShowSCMontlyView() { eSch.notHere('Monthly view'); }

function OpenMechAssignRpt() { eSch.notHere('Assignment report'); }

function OpenFromToOpt() { eSch.notHere('Overallocation report'); }

/* ---------- map: the outside map service is not used; its data is listed ---------- */

eSch.showMap = function (on) {
    var d = eSch.box('eSchMap', 'border:1px solid #888;padding:4px;margin:4px 0;'), parts = {}, order = [],
        show = function (hdn) { var f = eSch.field(hdn); return !f || f.value !== 'false'; },
        draw = function () {
            var s = '', i;
            for (i = 0; i < order.length; i++) if (parts[order[i]] !== undefined) s += parts[order[i]];
            d.innerHTML = s;
        },
        add = function (key, title, method, line) {
            order.push(key);
            method(function (list) {
                var s = '', i;
                for (i = 0; list && i < list.length; i++) s += '<li>' + eSch.esc(line(list[i])) + '</li>';
                parts[key] = '<b>' + eSch.esc(title) + '</b><ul>' + s + '</ul>';
                draw();
            }, function (err) { parts[key] = '<b>' + eSch.esc(title) + '</b> ' + eSch.esc(eSch.errText(err)); draw(); });
        };
    d.style.display = on ? 'block' : 'none';
    d.innerHTML = '';
    if (!on || !window.PageMethods) return;
    if (show('hdnShowSOS')) add('sos', eSch.text('ServiceOrders', 'Service Orders'), PageMethods.GetSOSDetailsMapView, function (s) {
        return s.ServiceOrderNumber + '-' + s.ServiceOrderSegmentNumber + '  ' + (s.CustomerName || '') + '  ' + eSch.address(s) + eSch.where(s.Latitude, s.Longitude);
    });
    if (show('hdnShowTech')) add('tech', eSch.text('tdTechnician', 'Technician'), PageMethods.GetEmployeeLocationsDetails, function (e) {
        return e.EmployeeCode + '  ' + (e.ServiceEmployeeName1 || '') + eSch.where(e.Latitude, e.Longitude) + '  ' +
            eSch.text('LocationUpdated', 'Location updated on') + ' ' + (e.LastUpdatedOn || '');
    });
    if (show('hdnShowEquip')) add('equip', eSch.text('EquipmentAddress', 'Equipment Address'), PageMethods.GetEquipmentlocation, function (s) {
        return s.UnitNumber + '  ' + (s.ModelNumber || '') + '  ' + (s.SerialNumber || '') + '  ' +
            (s.EquipmentAddress || eSch.text('EquipADDNotAvail', '')) + eSch.where(s.Latitude, s.Longitude);
    });
};

// Registered after the map icon is clicked: turns the map on or off.
function initializeShowMap() {
    var f = eSch.field('hdnShowMap'), on = !f || f.value !== 'true';
    if (f) f.value = on ? 'true' : 'false';
    if (window.PageMethods) PageMethods.SetShowMapSession(on ? 'true' : 'false');
    eSch.showMap(on);
}

/* ---------- the allocation popups report back ---------- */

// Called by Allocation.aspx and Reallocation.aspx (window.parent.AllocateResource) after saving:
// realloc "SO-seg~RID~line~mail~failmail~old RID#", alloc "SO-seg~RID~line#",
// dealloc "SO-seg~RID~start~end~company~mail~failmail#" (Reallocation also adds "SO-seg~RID~company#").
function AllocateResource(realloc, alloc, dealloc, notifyBy) {
    setTimeout(function () {
        var mail = window.PageMethods && notifyBy !== 'disabled',
            ok = function (m) { return function () { SucessMail(m); }; },
            fail = function (m) { return function (err) { FailureMail(m || eSch.errText(err)); }; };
        eSch.closePopup();
        if (mail && window.NotifyAllocMsgFlag === '1') {
            eSch.each(alloc, function (f) {
                PageMethods.SendAllocationMail(f[0], f[1], f[2] || '', ok(eSch.text('msgAlloc', '')), fail(''));
            });
            eSch.each(realloc, function (f) {
                PageMethods.SendReallocationToTech(f[0], f[1], f[2] || '', f[5] || '', ok(f[3]), fail(f[4]));
            });
        }
        if (mail && window.NotifyDeallocMsgFlag === '1') {
            eSch.each(dealloc, function (f) {
                if (f.length > 3) PageMethods.SendDeallocationMailToTech(f[0], f[1], f[2], f[3], ok(f[5]), fail(f[6]));
            });
        }
        eSch.postBack('AllocateResource');
    }, 0);
}

/* ---------- after every (partial) page load ---------- */

eSch.onLoad = function (sender, args) {
    var f = eSch.field('hdnfld'), u = document.getElementsByTagName('ul'), i;
    // One-shot actions: the server leaves them in hdnfld, and the next postback would repeat them.
    if (f && (f.value === 'WODealloc' || f.value === 'AllocateResource')) f.value = '';
    for (i = 0; i < u.length; i++) if (/_menu(_-?\d+)?$/.test(u[i].id)) u[i].style.display = 'none';
    if (!(args && args.get_isPartialLoad && args.get_isPartialLoad())) {
        f = eSch.field('hdnShowMap');
        if (f && f.value === 'true') eSch.showMap(true);
    }
    eSch.markSel();
};

if (window.Sys && Sys.Application) Sys.Application.add_load(eSch.onLoad); else window.addEventListener('load', eSch.onLoad);

/* ---------- allocation popup ---------- */

// The popup closes itself (it runs in the board's iframe).
function ClosePopup() {
    if (window.parent && window.parent !== window && window.parent.eSch) window.parent.eSch.closePopup();
    else window.close();
}

// The scheduler takes the width of the popup window.
function SetHeightWidth() {
    var grid = document.querySelector('[data-uid]');
    if (grid) grid.style.maxWidth = (window.innerWidth - 220) + 'px';
}

// The popup's frame in the board takes the height of the page.
function SetPopupDimension() {
    if (window.frameElement) window.frameElement.style.height = (document.body.scrollHeight + 20) + 'px';
}

// The dropped order reached a holiday: the rest of it is not placed (the message comes from the server).
function Confirm() {
    alert(typeof HolidayAlloc !== 'undefined' ? HolidayAlloc : '');
}
