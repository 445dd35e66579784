// Helpers of the end-to-end tests: headless Chromium on the site that site.sh started, and its
// database through the MariaDB socket.
import { before, after, beforeEach } from 'node:test';
import { execFileSync } from 'node:child_process';
import { readFileSync } from 'node:fs';
import { chromium } from 'playwright-core';

export const SITE = process.env.SITE_URL ?? 'http://127.0.0.1:8080';
export const WEBOT = SITE + '/member/WebOt/';

function mariadb(args, input) {
    return execFileSync('mariadb', ['--socket=' + process.env.DB_SOCKET, ...args], { input, encoding: 'utf8' });
}

// Runs SQL on the site's database; the rows come back as tab-separated lines.
export function sql(query) {
    return mariadb(['-N', '-B', 'lottery', '-e', query]).trim();
}

// The site's open database connections, once any that are closing have gone.
export async function connections() {
    const count = () => Number(sql("SELECT COUNT(*) FROM information_schema.processlist WHERE USER = 'lottery'"));
    for (let i = 0; i < 20 && count() > 0; i++) await new Promise((resolve) => setTimeout(resolve, 100));
    return count();
}

let browser;
// Each test file gets one browser, and each test a database loaded afresh from db/site.sql.
before(async () => {
    browser = await chromium.launch({
        executablePath: '/usr/bin/chromium',
        args: ['--no-sandbox', '--disable-gpu', '--disable-quic', '--no-first-run', '--disable-background-networking',
            '--disable-component-update', '--disable-sync'],
    });
});
after(() => browser.close());
beforeEach(() => mariadb([], readFileSync(new URL('../db/site.sql', import.meta.url))));

// A new browser page whose alerts are accepted and kept in page.alerts.
export async function newPage() {
    const page = await (await browser.newContext()).newPage();
    page.alerts = [];
    page.on('dialog', (dialog) => { page.alerts.push(dialog.message()); dialog.accept(); });
    return page;
}

export async function signIn(page, user = 'demo', password = 'demo123') {
    await page.goto(SITE + '/member/app/logout.aspx');
    await page.fill('#TxtUserId', user);
    await page.fill('#TxtPassword', password);
    await Promise.all([page.waitForNavigation(), page.click('#ButLogin')]);
}

// Opens a page of member/WebOt/ as the signed-in demo member.
export async function memberPage(path) {
    const page = await newPage();
    await signIn(page);
    await page.goto(WEBOT + path);
    return page;
}

// Types each amount into its box Txt{caption} and clicks ButSend, as a member does.
export async function submit(page, amounts) {
    page.alerts = [];
    for (const [caption, amount] of Object.entries(amounts)) {
        await page.fill('#Txt' + caption, String(amount));
    }
    await Promise.all([page.waitForNavigation(), page.click('#ButSend')]);
}

export const text = (page, id) => page.textContent('#' + id);

export const SUCCESS = '提示信息！金额提交完成！请在下注状况中核对！ ';
